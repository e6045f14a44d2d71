using UnityEngine;

//--------------------
public class X_Pirate_Blackbeard : X_CharacterAsset {
    //--------------------
    public X_Pirate_Blackbeard(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }


}
