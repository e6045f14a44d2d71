using UnityEngine;

//--------------------
public class X_Runner : X_CharacterAsset {
    //--------------------
    public X_Runner() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
