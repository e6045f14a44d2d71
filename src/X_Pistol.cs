using UnityEngine;

//--------------------
public class X_Pistol : X_PickupAsset {
    //--------------------
    public X_Pistol(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
