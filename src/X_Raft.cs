using UnityEngine;

//--------------------
public class X_Raft : X_Asset {
    //--------------------
    public X_Raft(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
