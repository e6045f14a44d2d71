/*
 * Vehicle base that caches the anatomy's vehicle component after base initialization and pins
 * scale to one.
 */
using UnityEngine;

public class X_VehicleAsset : X_Asset
{
    public X_Asset_Anatomy_Vehicle anatomyVehicle { get; set; }
    
    protected override void InitializationChild()
    {
        base.InitializationChild();

        anatomyVehicle = anatomy.GetComponent<X_Asset_Anatomy_Vehicle>();
    }

    protected override void UpdateChild()
    {
        // Reset on every update, including created and target scale, so a vehicle always ends the
        // frame at unit size.
        transform.localScale = Vector3.one;
        createdScale = Vector3.one;
        targetScale = Vector3.one;
    }
}
