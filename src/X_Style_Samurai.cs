/*
 * Declares no members, so it keeps all of X_Style's behavior.
 */
using UnityEngine;

public class X_Style_Samurai : X_Style
{

}
