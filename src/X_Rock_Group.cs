using UnityEngine;

//--------------------
public class X_Rock_Group : X_Asset {
    //--------------------
    public X_Rock_Group(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }

}
