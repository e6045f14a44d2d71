/*
 * Adds no members; all behaviour is inherited from X_Plasmabomb.
 */
using UnityEngine;

public class X_Plasmabomb_Alien : X_Plasmabomb {
}
