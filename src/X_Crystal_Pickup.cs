using UnityEngine;

//--------------------
public class X_Crystal_Pickup : X_Goodie {
    //--------------------
    public X_Crystal_Pickup(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
