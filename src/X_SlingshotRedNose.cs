/*
 * Slingshot variant that adds nothing to X_Slingshot.
 */
using UnityEngine;

public class X_SlingshotRedNose : X_Slingshot
{

}
