using UnityEngine;

//--------------------
public class X_Island_04 : X_GroundAsset {
    //--------------------
    public X_Island_04(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
