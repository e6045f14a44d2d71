using UnityEngine;

//--------------------
public class X_CubeRedPlatformPanic2 : X_Asset {
    //--------------------
    public X_CubeRedPlatformPanic2(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
