using UnityEngine;


//--------------------
public class X_Cuba_Room_02 : X_Asset {
    //--------------------
    public X_Cuba_Room_02(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
