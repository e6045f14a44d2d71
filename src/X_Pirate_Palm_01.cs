using UnityEngine;

//--------------------
public class X_Pirate_Palm_01 : X_Asset {
    //--------------------
    public X_Pirate_Palm_01(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
