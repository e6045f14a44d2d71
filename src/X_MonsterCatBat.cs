using UnityEngine;

//--------------------
public class X_MonsterCatBat : X_CharacterAsset {
    //--------------------
    public X_MonsterCatBat() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
