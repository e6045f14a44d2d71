using UnityEngine;

//--------------------
public class X_FishRack : X_Asset {
    //--------------------
    public X_FishRack(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
