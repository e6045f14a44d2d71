using UnityEngine;

//--------------------
public class X_Platform3Panic1 : X_Asset {
    //--------------------
    public X_Platform3Panic1(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
