using UnityEngine;

//--------------------
public class X_Fence_Pirate : X_Asset {
    //--------------------
    public X_Fence_Pirate() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
