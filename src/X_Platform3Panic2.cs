using UnityEngine;

//--------------------
public class X_Platform3Panic2 : X_Asset {
    //--------------------
    public X_Platform3Panic2(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
