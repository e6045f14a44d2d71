/*
 * Subclass of X_Style that declares nothing and inherits all of its behaviour.
 */
using UnityEngine;

public class X_Style_Pixie : X_Style
{

}
