using UnityEngine.EventSystems;

//--------------------
public class X_Style_Pirates : X_Style {

    //--------------------
    public X_Style_Pirates(){
    }

}
