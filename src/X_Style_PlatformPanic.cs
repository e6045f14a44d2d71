using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//--------------------
public class X_Style_PlatformPanic : X_Style {

    //--------------------
    public X_Style_PlatformPanic(){
    }

}
