using UnityEngine;

//--------------------
public class X_Cuba_Room_01 : X_Asset {
    //--------------------
    public X_Cuba_Room_01(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
