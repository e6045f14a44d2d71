using UnityEngine;

//--------------------
public class X_Rickety_House : X_Asset {
    //--------------------
    public X_Rickety_House(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
