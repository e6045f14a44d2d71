using UnityEngine;

//--------------------
public class X_PlatformPanic3 : X_Asset {
    //--------------------
    public X_PlatformPanic3(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
