using UnityEngine;

//--------------------
public class X_Chest_01 : X_PickupAsset {
    //--------------------
    public X_Chest_01(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
