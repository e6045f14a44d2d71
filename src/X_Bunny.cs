using UnityEngine;

//--------------------
public class X_Bunny : X_Goodie {
    //--------------------
    public X_Bunny(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
