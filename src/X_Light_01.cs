/*
 * X_Asset subclass that declares no members and inherits all behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
public class X_Light_01 : X_Asset
{
}
