using UnityEngine;

//--------------------
public class X_Pirate_Palm_02 : X_Asset {
    //--------------------
    public X_Pirate_Palm_02(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
