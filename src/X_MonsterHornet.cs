using UnityEngine;

//--------------------
public class X_MonsterHornet : X_CharacterAsset {
    //--------------------
    public X_MonsterHornet() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
