using UnityEngine;

//--------------------
public class X_Rage_Pickup : X_Goodie {
    //--------------------
    public X_Rage_Pickup(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
