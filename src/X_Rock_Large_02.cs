using UnityEngine;

//--------------------
public class X_Rock_Large_02 : X_Asset {
    //--------------------
    public X_Rock_Large_02(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
