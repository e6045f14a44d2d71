/*
 * Power subclass that adds nothing beyond an empty public constructor.
 */
using UnityEngine;

public class X_AttackingPower : X_Power {

    public X_AttackingPower() { }

}
