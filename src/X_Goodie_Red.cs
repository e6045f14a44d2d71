/*
 * Subclass of X_Goodie that adds and overrides nothing at all.
 */
using UnityEngine;

public class X_Goodie_Red : X_Goodie
{
}
