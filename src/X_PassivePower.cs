/*
 * Abstract power with no members, used as the base of X_Destination and X_GetSpawned.
 */
using UnityEngine;

public abstract class X_PassivePower : X_Power {
}
