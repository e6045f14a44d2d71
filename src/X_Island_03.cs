using UnityEngine;

//--------------------
public class X_Island_03 : X_GroundAsset {
    //--------------------
    public X_Island_03(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
