using UnityEngine;

//--------------------
public class X_Stall_Cloth : X_Asset {
    //--------------------
    public X_Stall_Cloth(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
