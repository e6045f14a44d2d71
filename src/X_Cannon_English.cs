using UnityEngine;


//--------------------
public class X_Cannon_English : X_CharacterAsset {
    //--------------------
    public X_Cannon_English(){
    }
}
