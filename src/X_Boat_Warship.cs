using UnityEngine;

//--------------------
public class X_Boat_Warship : X_Asset {
    //--------------------
    public X_Boat_Warship(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
