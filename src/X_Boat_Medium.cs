/*
 * Boat asset whose initialization and update hooks are both empty, adding nothing to X_Asset.
 */
using UnityEngine;

public class X_Boat_Medium : X_Asset {
    //--------------------
    public X_Boat_Medium(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
