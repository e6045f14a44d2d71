using UnityEngine;

//--------------------
public class X_Female_Pirate : X_CharacterAsset {
    //--------------------
    public X_Female_Pirate() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
