/*
 * Adds no members; styling comes entirely from X_Style settings.
 */
using UnityEngine;

public class X_Style_Alien : X_Style {
}
