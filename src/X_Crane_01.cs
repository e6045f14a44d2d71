/*
 * Crane asset that leaves both X_Asset hooks empty, adding no behaviour of its own.
 */
using UnityEngine;

public class X_Crane_01 : X_Asset {
    //--------------------
    public X_Crane_01(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
