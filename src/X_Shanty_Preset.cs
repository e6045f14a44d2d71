using UnityEngine;

//--------------------
public class X_Shanty_Preset : X_Asset {
    //--------------------
    public X_Shanty_Preset(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
