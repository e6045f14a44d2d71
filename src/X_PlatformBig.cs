using UnityEngine;

//--------------------
public class X_PlatformBig : X_Asset {
    //--------------------
    public X_PlatformBig(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
