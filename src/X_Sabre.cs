using UnityEngine;

//--------------------
public class X_Sabre : X_PickupAsset {
    //--------------------
    public X_Sabre(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
