using UnityEngine;

//--------------------
public class X_English_Soldier : X_CharacterAsset {
    //--------------------
    public X_English_Soldier() : base() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }


}
