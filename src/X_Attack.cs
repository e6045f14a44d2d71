using System;
using UnityEngine;

/// <summary>
/// Walks toward the current target and spawns attack objects, with a cooldown between them.
/// </summary>
public class X_Attack : X_Walk {
	public float startedAttack;

	private Attack currentAttack;

	private float lastAttacked;

	private float attackCD = 2;

	public bool isAttacking = false;

	private float tTargetSwitched;
	private float tTargetSwitchCD = 3;

	public AnimationCurve attackCurve;

	private AttackAnimationState state = AttackAnimationState.Passive;

	private Vector3 startPos;

	private Vector3 target;

	protected float tolerance = 0.1f;

	public float attackDuration = 0.5f;

	private bool isCloseEnough;

	/* Initialize with reference to Game*/
	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization(game, asset);
	}

	/* Call the recycle functions of the subclasses */
	public override void Recycle(){
		base.Recycle();
		isCloseEnough = false;
	}

	protected virtual void OnNoEnemyFound() {
        isActive = false;
        Debug.Log("Set inactive because no target was found");
    }

	new private void Update() {
		if (asset.isDead) {
			return;
		}

		if (asset.attackPrefab == null) {
			return;
		}

		if (isActive) {
			// The target is picked again when it is lost or every tTargetSwitchCD seconds (3), so
			// a closer enemy can take over.
			if (currentTarget == null || Time.time > tTargetSwitched + tTargetSwitchCD) {
				currentTarget = GetClosestTarget();
				if (currentTarget == null) {
					OnNoEnemyFound();
				}
			}

			if (null != currentTarget) {
				if (asset.moveable) {
					if (!isCloseEnough) {
                        isActive = true;
                        base.Update();
					}

					// Determine if we need to do the attack animation
					if (!asset._animation.HasAttackAnimation() && asset.attackPrefab.GetComponent<MeeleAttack>() != null && isAttacking && Time.time < startedAttack + attackDuration) {
						DefaultAttackAnimation();
					}
				}

				Attack();
			}

		} else {
			asset._animation.Run(0);
		}
	}

	public override void DoPower() {
		base.DoPower();
	}

	// Starts pushback and call attack
	private void DefaultAttackAnimation() {
		// Point one unit behind the start, facing away from the target, used for the wind-up
		// before the lunge.
		Vector3 startPushBack = ((target - startPos).normalized * -1) + startPos;
		Vector3 currentPos = asset.transform.position;

		startPushBack.y = 0;
		float per = 0;
		// The curve is expected to go from 0 to 1; Retreat covers 0 to 0.5 and Engage covers 0.5
		// to 1.
		per = attackCurve.Evaluate((Time.time - lastAttacked) / attackDuration);

		if (state == AttackAnimationState.Retreat) {
			currentPos = startPos + ((startPushBack - startPos) * per * 2);
			if (per >= 0.5f) {
				state = AttackAnimationState.Engage;
			}
		} else if (state == AttackAnimationState.Engage) {
			currentPos = startPushBack + ((target - startPushBack) * (per-0.5f) * 2);
			if (per >=.99f) {
				state = AttackAnimationState.Passive;
			}
		}
		currentPos.y = 0;
		this.asset._rigidbody.MovePosition(currentPos);

		// Reversed because the facing here is opposite to the direction of the target.
		Vector3 targetVector = (target - asset._rigidbody.position) * -1;
		targetVector.y = 0;
		Quaternion lookAt = Quaternion.LookRotation(targetVector);
		asset._rigidbody.MoveRotation( Quaternion.Slerp(asset.transform.rotation, lookAt, 30*Time.deltaTime));
	}

	public override void Collide(Collision hit) {
		base.Collide(hit);
		X_Asset collidedAsset = hit.gameObject.GetComponent<X_Asset>();
		// Check if we are colliding with our target
		if (null != currentTarget && null != collidedAsset && collidedAsset.GetId() == currentTarget.GetId()) {
			isCloseEnough = true;
		}
	}

	/* Create an attack object that checks for collisions until the specified duration has passed.*/
	private void Attack() {
		//Time that has passed since the last attack
		if (Time.time >= lastAttacked + this.attackCD) {
			if (isCloseEnough) {
				isAttacking = true;
				lastAttacked = Time.time;

				asset._animation.Run (0);
				// Check if there is an animation if not use the basic animation
				attackDuration = asset._animation.Attack();
				// If there was no animation add a base duration
				if (attackDuration == 0) {
					attackDuration = 0.5f;
				}

				if (asset.moveable) {
					//Rotate the character towards the enemy we are currently targeting
					RotateSourceTowards(currentTarget.anatomy.bodyCenter.transform.position - asset.transform.position);
				}

				// Start and end points are set only when idle, so a lunge in progress is not
				// restarted.
				if(this.state == AttackAnimationState.Passive){
					startPos = transform.position;
					target = currentTarget.transform.position;
					this.state = AttackAnimationState.Retreat;
					startedAttack = Time.time;
				}

				// Create the attack object
				GameObject attackObject = (GameObject) GameObject.Instantiate(asset.attackPrefab, new Vector3(), Quaternion.identity);

				// Get the attack component so we can get the cooldown
				currentAttack = attackObject.GetComponent<Attack>();
				this.attackCD = currentAttack.cooldown;
                UnityEngine.Object.Destroy(navAgentObject);
			} else {
				isAttacking = false;
				startedAttack = 0;
			}
		}
}
}
