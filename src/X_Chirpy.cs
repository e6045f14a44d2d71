/*
 * Bird asset that adds nothing to X_Bird's blast behaviour.
 */
using UnityEngine;

public class X_Chirpy : X_Bird
{
}
