/*
 * Base for shots. Shoot records the pipeline, cooldown and target, stamps Time.time and detaches
 * from its parent. Update then calls ReloadShot once the cooldown has passed, which hands the shot
 * back and stops the timer. For example, a shot at time 10 with cooldown 2 reloads on the first
 * frame at or after 12.
 */
using UnityEngine;


public class Shot : MonoBehaviour {
	protected float cooldown;
	protected float cooldownCounter;
	protected ShotInPipeline shotInPipeline;
	protected bool shooting;
	protected Vector3 targetPoint;
	protected Game game;

	public virtual void Initialization(Game game)
	{
		this.game = game;
	}

	public virtual void Shoot(ShotInPipeline shotInPipeline, float cooldown, Vector3 targetPoint, Transform origin)
	{
		this.shotInPipeline = shotInPipeline;
		this.cooldown = cooldown;
		this.targetPoint = targetPoint;
		cooldownCounter = Time.time;

		transform.parent = null;

		shooting = true;
	}

	public virtual void Update()
	{
		if (!shooting)
			return;

		if (Time.time >= cooldownCounter + cooldown)
		{
			ReloadShot();
		}
	}

	public virtual void OnRemove()
	{
	}

	public void ReloadShot()
	{
		shotInPipeline.ReloadShot(this);

		shooting = false;
	}

	public virtual void Impact()
	{
	}

	public virtual void OnRestoreSnapshot()
	{
	}
}
