using UnityEngine;

//--------------------
public class X_Cutlass : X_PickupAsset {
    //--------------------
    public X_Cutlass(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
