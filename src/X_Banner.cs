/*
 * Empty X_Asset subclass, and LightningShot.Impact checks for it to spare damage.
 */
using UnityEngine;

public class X_Banner : X_Asset{
}
