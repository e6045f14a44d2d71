using UnityEngine;

//--------------------
public class X_MaskedOrc : X_CharacterAsset {
    //--------------------
    public X_MaskedOrc() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
