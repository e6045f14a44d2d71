using UnityEngine;

//--------------------
public class X_Cube1Panic2 : X_Asset {
    //--------------------
    public X_Cube1Panic2(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
