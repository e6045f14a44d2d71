/*
 * Gives health and points to whoever picks up the pickup and plays a sound. While it exists, the
 * model's scale wobbles on each axis.
 */
using UnityEngine;

public class X_PickupAsset : X_Asset
{
    public int getPoinz = 10;
    public int getHealth = 5;

    protected Vector3 modelStartScale;
    protected Vector3 modelStartPosition;
    protected float randomPhase;

    protected override void InitializationChild()
    {
        modelStartScale = new Vector3(1.0f, 1.0f, 1.0f);
        // A random phase of up to one second keeps neighbouring pickups from wobbling in step.
        randomPhase = Random.Range(0.0f, 1.0f);
    }

    private void SetAsTrigger(bool onOff)
    {
        foreach (Collider collider in this.GetComponentsInChildren<Collider>())
        {
            collider.isTrigger = onOff;
        }
    }

    public override void GetPickedUp(X_Asset picker)
    {
        picker.GainHealthpoints(getHealth);
        game.controls.gameMechanics.DoPoinzSmall(getPoinz, transform);

        _audio.PlaySound("getpickedup");
    }

    protected override void UpdateChild()
    {
        Wobble();
    }

    /// <summary>
    /// Each axis oscillates by 0.2 around scale 1 at 10, 13 and 16 radians per second, so the
    /// model's scale on every axis stays between 0.8 and 1.2.
    /// </summary>
    private void Wobble()
    {
        if (!isInitialized)
        {
            return;
        }

        float wobbleSpeed = 10.0f;
        float wobbleAmount = 0.2f;

        float wobbleX = Mathf.Sin((Time.time + randomPhase) * wobbleSpeed) * wobbleAmount;
        float wobbleY = Mathf.Sin((Time.time + randomPhase) * wobbleSpeed * 1.3f) * wobbleAmount;
        float wobbleZ = Mathf.Sin((Time.time + randomPhase) * wobbleSpeed * 1.6f) * wobbleAmount;

        _animation.transform.localScale = modelStartScale + new Vector3(wobbleX, wobbleY, wobbleZ);
    }
}
