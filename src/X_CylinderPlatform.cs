using UnityEngine;

//--------------------
public class X_CylinderPlatform : X_Asset {
    //--------------------
    public X_CylinderPlatform(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
