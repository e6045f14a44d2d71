using UnityEngine;

//--------------------
public class X_BridgePlatformPanic : X_Asset {
    //--------------------
    public X_BridgePlatformPanic(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
