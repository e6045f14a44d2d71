/*
 * Island ground asset whose initialization and update hooks are empty, adding nothing to
 * X_GroundAsset.
 */
using UnityEngine;

public class X_Island_02 : X_GroundAsset {
    //--------------------
    public X_Island_02(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
