using UnityEngine;

//--------------------
public class X_Cloudy : X_Goodie {
    //--------------------
    public X_Cloudy(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
