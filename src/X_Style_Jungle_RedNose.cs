/*
 * Declares no members, so it keeps all of X_Style's behavior.
 */
using UnityEngine;

public class X_Style_Jungle_RedNose : X_Style
{
    
}
