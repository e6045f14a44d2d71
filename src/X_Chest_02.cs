using UnityEngine;

//--------------------
public class X_Chest_02 : X_PickupAsset {
    //--------------------
    public X_Chest_02(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
