using UnityEngine;

//--------------------
public class X_Plants_03 : X_Asset {
    //--------------------
    public X_Plants_03(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
