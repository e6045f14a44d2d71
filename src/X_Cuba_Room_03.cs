using UnityEngine;

//--------------------
public class X_Cuba_Room_03 : X_Asset {
    //--------------------
    public X_Cuba_Room_03(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
