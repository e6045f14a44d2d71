using UnityEngine;

//--------------------
public class X_PlatformPanic2 : X_Asset {
    //--------------------
    public X_PlatformPanic2(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
