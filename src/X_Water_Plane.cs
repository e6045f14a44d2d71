using UnityEngine;

//--------------------
public class X_Water_Plane : X_Asset {
    //--------------------
    public X_Water_Plane(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
