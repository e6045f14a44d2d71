using UnityEngine;

//--------------------
public class X_Plants_02 : X_Asset {
    //--------------------
    public X_Plants_02(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }

}
