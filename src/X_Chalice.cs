using UnityEngine;

//--------------------
public class X_Chalice : X_PickupAsset {
    //--------------------
    public X_Chalice(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
