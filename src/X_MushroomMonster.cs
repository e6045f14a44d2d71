using UnityEngine;

//--------------------
public class X_MushroomMonster : X_CharacterAsset {
    //--------------------
    public X_MushroomMonster() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
