using UnityEngine;

//--------------------
public class X_FlowerMonster_Red : X_CharacterAsset {
    //--------------------
    public X_FlowerMonster_Red() : base() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
