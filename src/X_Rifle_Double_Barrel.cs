using UnityEngine;

//--------------------
public class X_Rifle_Double_Barrel : X_PickupAsset {
    //--------------------
    public X_Rifle_Double_Barrel(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
