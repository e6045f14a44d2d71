using UnityEngine;

//--------------------
public class X_Rum_Bottle : X_PickupAsset {
    //--------------------
    public X_Rum_Bottle(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
