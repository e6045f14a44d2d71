using UnityEngine;

//--------------------
public class X_Stack_Material_Pirate : X_Asset {
    //--------------------
    public X_Stack_Material_Pirate(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
