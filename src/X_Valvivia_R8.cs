/*
 * Adds no members; all behaviour is inherited from X_VehicleAsset.
 */
using UnityEngine;

public class X_Valvivia_R8 : X_VehicleAsset { }
