/*
 * Adds no members; all driving behaviour comes from X_WheeledVehicle.
 */
using UnityEngine;

public class X_Valvivia : X_WheeledVehicle { }
