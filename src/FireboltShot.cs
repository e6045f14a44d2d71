/*
 * Fires a one-off lightning strike at a point and applies its effects there. Shoot shows the
 * target marker, moves it to the point, strikes the lightning source once and calls Impact. It
 * then flashes from the lightning source to the target, plays the burning sound if one is set, and
 * calls DoPoinzSmall with -10 for the origin. Impact pushes, spins and damages assets near the
 * point. The marker is hidden again on initialization and on snapshot restore.
 */
using UnityEngine;

public class FireboltShot : Shot
{
    #region VARIABLES
    public LightningSource lightningSource;

    public GameObject impactEffect;

    public Transform crater;
    public Transform target;

    public AudioSource burningSound;

    public Color flashColor;
    #endregion

    #region PUBLIC METHODS
    public override void Initialization(Game game)
    {
        base.Initialization(game);
        EnableTarget(false);
    }

    private void EnableTarget(bool onOff)
    {
        target.gameObject.SetActive(onOff);
    }

    public override void OnRestoreSnapshot()
    {
        EnableTarget(false);
    }


    public override void Shoot(ShotInPipeline shotInPipeline, float cooldown, Vector3 targetPoint, Transform origin)
    {
        base.Shoot(shotInPipeline, cooldown, targetPoint, origin);
        EnableTarget(true);
        target.transform.position = targetPoint;
        lightningSource.StrikeOnce();
        // The target was moved just above, so target.position here equals targetPoint.
        Impact(target.position);

        game.scene.FlashEffect(lightningSource.transform.position, target.position, flashColor, 8f);

        if (burningSound)
        {
            burningSound.Play();
        }

        game.controls.gameMechanics.DoPoinzSmall(-10, origin);
    }

    public virtual void Impact(Vector3 impactPosition)
    {
        base.Impact();
        // Only the crater's height changes: y is set to zero and x and z are kept.
        crater.position = new Vector3(crater.position.x, 0, crater.position.z);

        foreach (ParticleSystem particle in impactEffect.GetComponentsInChildren<ParticleSystem>())
        {
            // Stopping before playing restarts each child particle system, even one still running
            // from an earlier strike.
            particle.Stop();
            particle.Play();
        }

        // Only assets with a collider within 1.5 units of the impact are affected, and assets
        // without a rigidbody are skipped.
        Collider[] cols = Physics.OverlapSphere(impactPosition, 1.5f);

        foreach (Collider col in cols)
        {
            X_Asset x_Asset = col.GetComponent<X_Asset>();
            if(x_Asset != null && x_Asset._rigidbody != null)
            {
                x_Asset._rigidbody.AddExplosionForce(3000, impactPosition, 5f, 2f);
                x_Asset._rigidbody.AddRelativeTorque(Random.Range(-10f, 10f), Random.Range(-10f, 10f), Random.Range(-10f, 10f));

                // Assets that carry an X_Banner are pushed and spun but take no damage.
                if(x_Asset.GetComponent<X_Banner>() == null)
                {
                    x_Asset.TakeDamage(80, "fireboltShot");
                }
            }
        }
    }


    
    public override void OnRemove()
    {
        Destroy(lightningSource.gameObject);
    }
    #endregion
}
