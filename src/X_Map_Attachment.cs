using UnityEngine;

//--------------------
public class X_Map_Attachment : X_PickupAsset {
    //--------------------
    public X_Map_Attachment(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
