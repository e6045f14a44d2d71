using UnityEngine;

//--------------------
public class X_PlatformPanic1 : X_Asset {
    //--------------------
    public X_PlatformPanic1(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
