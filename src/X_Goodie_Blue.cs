/*
 * Adds no members; all behaviour is inherited from X_Goodie.
 */
using UnityEngine;

public class X_Goodie_Blue : X_Goodie {
}
