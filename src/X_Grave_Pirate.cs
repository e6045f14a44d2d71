using UnityEngine;

//--------------------
public class X_Grave_Pirate : X_Asset {
    //--------------------
    public X_Grave_Pirate() {
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
