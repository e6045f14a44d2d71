using UnityEngine;

//--------------------
public class X_Musket_Pistol : X_PickupAsset {
    //--------------------
    public X_Musket_Pistol(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
