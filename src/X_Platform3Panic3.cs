using UnityEngine;

//--------------------
public class X_Platform3Panic3 : X_Asset {
    //--------------------
    public X_Platform3Panic3(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
