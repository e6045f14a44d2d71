using UnityEngine;

//--------------------
public class X_Rock_Large_01 : X_Asset {
    //--------------------
    public X_Rock_Large_01(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
