using UnityEngine;


//--------------------
public class X_Barrel_Pirate_01 : X_Asset {
    //--------------------
    public X_Barrel_Pirate_01(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }

}
