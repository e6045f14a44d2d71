using UnityEngine;

//--------------------
public class X_PrismTriangleRed : X_Asset {
    //--------------------
    public X_PrismTriangleRed(){
    }
    //--------------------
    override protected void InitializationChild(){
    }

    //--------------------
    override protected void UpdateChild(){
    }
}
