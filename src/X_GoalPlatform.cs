using UnityEngine;

//--------------------
public class X_GoalPlatform : X_Asset {
    //--------------------
    public X_GoalPlatform(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
