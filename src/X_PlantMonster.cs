using UnityEngine;

//--------------------
public class X_PlantMonster : X_CharacterAsset {
    //--------------------
    public X_PlantMonster() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
