using UnityEngine;

//--------------------
public class X_English_Captain : X_CharacterAsset {
    //--------------------
    public X_English_Captain(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }


}
