using UnityEngine;

//--------------------
public class X_Shield_Pickup : X_Goodie {
    //--------------------
    public X_Shield_Pickup(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
