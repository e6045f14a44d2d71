using UnityEngine;

//--------------------
public class X_Cube1Panic3 : X_Asset {
    //--------------------
    public X_Cube1Panic3(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
