using UnityEngine;

//--------------------
public class X_Cuba_Room_04 : X_Asset {
    //--------------------
    public X_Cuba_Room_04(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
