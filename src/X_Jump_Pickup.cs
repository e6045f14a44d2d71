using UnityEngine;

//--------------------
public class X_Jump_Pickup : X_Goodie {
    //--------------------
    public X_Jump_Pickup(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
