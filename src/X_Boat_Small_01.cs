using UnityEngine;

//--------------------
public class X_Boat_Small_01 : X_Asset {
    //--------------------
    public X_Boat_Small_01(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
