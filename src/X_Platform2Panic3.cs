using UnityEngine;

//--------------------
public class X_Platform2Panic3 : X_Asset {
    //--------------------
    public X_Platform2Panic3(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
