using UnityEngine;

//--------------------
public class X_Island_01 : X_GroundAsset {
    //--------------------
    public X_Island_01() : base() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
