/*
 * Cannon character whose OnDead runs the base handling, then calls Kill.
 */
using UnityEngine;


//--------------------
public class X_Cannon_02 : X_CharacterAsset {
    //--------------------
    public X_Cannon_02(){
    }
    //--------------------
    override public void OnDead(){
        base.OnDead();
        
        Kill();
    }
}
