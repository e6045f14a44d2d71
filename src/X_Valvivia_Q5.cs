/*
 * Adds no members; all behaviour is inherited from X_VehicleAsset.
 */
using UnityEngine;

public class X_Valvivia_Q5 : X_VehicleAsset { }
