using UnityEngine;

//--------------------
public class X_Money_Bag : X_PickupAsset {
    //--------------------
    public X_Money_Bag(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
