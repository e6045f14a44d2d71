using UnityEngine;

//--------------------
public class X_QuaderLayingRed : X_Asset {
    //--------------------
    public X_QuaderLayingRed(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
