using UnityEngine;

//--------------------
public class X_Pirate_Captain : X_CharacterAsset {
    //--------------------
    public X_Pirate_Captain(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
