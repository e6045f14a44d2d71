/*
 * Blueprint subclass adding no members to X_Blueprint.
 */
using UnityEngine;

public class X_Blueprint_Tutorial : X_Blueprint {
}
