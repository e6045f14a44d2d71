using UnityEngine;

//--------------------
public class X_Plants_01 : X_Asset {
    //--------------------
    public X_Plants_01(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
