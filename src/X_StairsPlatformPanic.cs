using UnityEngine;

//--------------------
public class X_StairsPlatformPanic : X_Asset {
    //--------------------
    public X_StairsPlatformPanic(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
