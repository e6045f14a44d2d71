using UnityEngine;


//--------------------
public class X_Cannon_Pirate : X_CharacterAsset {
    //--------------------
    public X_Cannon_Pirate(){
    }
}
