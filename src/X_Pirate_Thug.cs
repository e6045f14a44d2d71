using UnityEngine;

//--------------------
public class X_Pirate_Thug : X_CharacterAsset {
    //--------------------
    public X_Pirate_Thug(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
