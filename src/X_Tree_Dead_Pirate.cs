using UnityEngine;

//--------------------
public class X_Tree_Dead_Pirate : X_Asset {
    //--------------------
    public X_Tree_Dead_Pirate(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
