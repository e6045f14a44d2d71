/*
 * Subclass of X_Chopper that adds and overrides nothing at all.
 */
using UnityEngine;

public class X_MediaMadnessChopper : X_Chopper{
}
