using UnityEngine;

//--------------------
public class X_MagmaDemon : X_CharacterAsset {
    //--------------------
    public X_MagmaDemon() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
