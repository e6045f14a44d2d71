using UnityEngine;

//--------------------
public class X_CubeRedPlatformPanic : X_Asset {
    //--------------------
    public X_CubeRedPlatformPanic(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
