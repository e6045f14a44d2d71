using UnityEngine;

//--------------------
public class X_English_Thug : X_CharacterAsset {
    //--------------------
    public X_English_Thug(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
