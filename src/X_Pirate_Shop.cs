using UnityEngine;

//--------------------
public class X_Pirate_Shop : X_Asset {

    //--------------------
    public X_Pirate_Shop(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
