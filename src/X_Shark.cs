using UnityEngine;

//--------------------
public class X_Shark : X_Asset {
    //--------------------
    public X_Shark(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }

}
