using UnityEngine;

//--------------------
public class X_Coin_PIckup : X_Goodie {
    //--------------------
    public X_Coin_PIckup(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
