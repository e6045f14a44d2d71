using UnityEngine;

//--------------------
public class X_Moony : X_Goodie {
    //--------------------
    public X_Moony(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
