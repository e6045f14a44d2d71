/*
 * Lightning attack built on Shot. The target marker is hidden at setup and on snapshot restore.
 * Shoot moves the marker to the aimed point, fires one strike, runs Impact there, flashes the
 * scene from source to target, and passes -10 with the origin to DoPoinzSmall. Impact grounds the
 * crater, restarts the impact particles and switches the flickering source to random strikes.
 * OnRemove destroys the lightning source's GameObject.
 */
using UnityEngine;


public class LightningShot : Shot {
	public LightningSource lightningSource;
	public LightningSource flickeringSource;
	public GameObject impactEffect;
	public Transform crater;
	public Transform target;
	public Color flashColor;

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

	public override void Shoot (ShotInPipeline shotInPipeline, float cooldown, Vector3 targetPoint, Transform origin)
	{
		base.Shoot (shotInPipeline, cooldown, targetPoint, origin);

		EnableTarget(true);

		target.transform.position = targetPoint;

		lightningSource.StrikeOnce();

		Impact(target.position);

		game.scene.FlashEffect(lightningSource.transform.position, target.position, flashColor, 4f);

		game.controls.gameMechanics.DoPoinzSmall(-10, origin);
	}
	
	public virtual void Impact(Vector3 impactPosition)
	{
		base.Impact();

		crater.position = new Vector3(crater.position.x, 0, crater.position.z);
		foreach (ParticleSystem particle in impactEffect.GetComponentsInChildren<ParticleSystem>())
		{
			particle.Stop();
			particle.Play();
		}

		flickeringSource.strikeRandomly = true;
		flickeringSource.strikeRandomlyRate = 50;

		// Every collider within 5 units is checked, but only X_Asset components with a rigidbody
		// react. Those are pushed and spun, and those also carrying X_Banner skip the 50 damage.
		Collider[] colliders = Physics.OverlapSphere(impactPosition, 5);
		foreach (Collider c in colliders)
		{			
			X_Asset xAsset = c.GetComponent<X_Asset>();
			if (xAsset != null && xAsset._rigidbody != null)
			{
				xAsset._rigidbody.AddExplosionForce(2000, impactPosition, 5, 2);
				xAsset._rigidbody.AddRelativeTorque(Random.Range(-10f, 10f), Random.Range(-10f, 10f), Random.Range(-10f, 10f));
				
				// Not banner
				if (xAsset.GetComponent<X_Banner>() == null)
				{
					// Take damage
					xAsset.TakeDamage(50, "lightningShot", null);
				}
			}
		}

	}

	public override void OnRemove ()
	{
		Destroy(lightningSource.gameObject);
	}
}
