using UnityEngine;

//--------------------
public class X_Rickety_Dock_Platform : X_Asset {
    //--------------------
    public X_Rickety_Dock_Platform(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
