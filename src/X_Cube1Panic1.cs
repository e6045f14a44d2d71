using UnityEngine;

//--------------------
public class X_Cube1Panic1 : X_Asset {
    //--------------------
    public X_Cube1Panic1(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
