/*
 * Moves the asset toward a target, using a separate NavMesh agent object as a guide. Triggering
 * flips the active flag through the base class. When that leaves the power inactive, it picks the
 * closest target and, for moveable assets not yet there, prepares the agent path. Each frame while
 * active and not arrived, the asset steers toward the agent, or straight at the target once close,
 * with run speed eased by a curve. Stopping destroys the agent and re-enables the asset's NavMesh
 * obstacle.
 */
using UnityEngine;
using UnityEngine.AI;
using System;

public class X_Walk : X_RangeBasedPower {

	public GameObject navAgentPrefab;
	protected GameObject navAgentObject;
	protected UnityEngine.AI.NavMeshAgent navAgent;
	
	private float movementStartTime;
	public AnimationCurve movementCurve;
	protected bool hasReachedTarget;

	private float movementSpeed = 0.57f;
	public float radius = 0.1f;
	public float accelerationTime = 2f; // with every new edge, acc starts from the beginning


	public override void Initialization(Game game, X_Asset source){
		base.Initialization(game, source);
		// The public radius is overwritten with the collider's half-width on x.
		radius = source._collider.bounds.extents.x;
	}
	public override void Recycle(){
		base.Recycle();
		hasReachedTarget = false;
	}
	protected void Update(){
		if(isActive && null != currentTarget && !HasReachedTarget()){
			// Creates the agent lazily if activation happened without a path.
			if(null == navAgent){
				FindPathToTarget(this.currentTarget);
			}				
			navAgent.speed = movementSpeed;
			// The agent is re-targeted only when the target has moved more than 0.1 units from its
			// current destination.
			if (Vector3.Distance(navAgent.destination, currentTarget.transform.position) > 0.1)
			{
				navAgent.SetDestination(currentTarget.transform.position); // update position of agent
			}
			// Steers straight when the gap to the target's surface is within the asset's own width
			// plus 0.3. For example, with own width 0.5, target width 0.5 and centres 1.2 apart,
			// the gap is 0.7, which is at most 0.8, so the asset goes straight.
			if(GetDistance() <= asset.anatomy.GetMaxWidthBounds() + 0.3f){ //make sure, you don't slide between two last steps -> go right to the hitting point
				//straight towards the currentTarget
				Move(Vector3.Normalize(currentTarget.transform.position - asset.transform.position));
			}else{
				//nav agent has more precise points
				Move(Vector3.Normalize(navAgent.transform.position - asset.transform.position));
			}
		}else{
			//stop moving	
			if(HasReachedTarget()){
			}
			// Destroying the agent and re-enabling the obstacle undo the changes FindPathToTarget
			// made.
			if(navAgent != null ){
				Destroy(navAgent.gameObject);
				asset.anatomy.GetComponent<NavMeshObstacle>().enabled = true;
			}
			isActive = false;
			// Runs every inactive frame, holding the run animation at zero.
			this.asset._animation.Run(0);
		}
	}
	public override void DoPower(){
		base.DoPower();
		// Tests the flag as it stands after the base toggle.
		if(!isActive){
			print ("1");
			currentTarget = GetClosestTarget();
			hasReachedTarget = false;
			if(asset.moveable){
				print ("2");
				if(!HasReachedTarget()){
					print ("3");
					FindPathToTarget(currentTarget);
				}
			}
		}
		// Tests the flag as it stands after the base toggle.
		if(isActive && null != navAgent){
			navAgent.isStopped = true;
		}
//		Underlying change in "Update"
	}

	protected void FindPathToTarget(X_Asset currentTarget){
		// With no target there is nothing to path to, and no agent is created.
		if(currentTarget == null){
			return ;
		}
		if(navAgentObject == null){
			// The asset's own obstacle is disabled while the agent exists, so the obstacle does
			// not block the agent.
			asset.anatomy.GetComponent<NavMeshObstacle>().enabled = false;
			navAgentObject = (GameObject) Instantiate(navAgentPrefab);
			navAgentObject.transform.parent = this.game.controls.transform;
			// The new agent starts one unit from the asset, on the side facing the target.
			navAgentObject.transform.position = asset.transform.position - (asset.transform.position-currentTarget.transform.position).normalized;
			navAgent = navAgentObject.GetComponent<NavMeshAgent>();
			// The agent radius is 80% of the asset's maximum width.
			navAgent.radius = asset.anatomy.GetMaxWidthBounds()*0.8f;
		}else{
			//reactivate
			navAgent.transform.position = asset.transform.position ;
			navAgent.isStopped = false;
		}
		navAgent.SetDestination(currentTarget.transform.position);
		// Restarts the acceleration ramp used by Move.
		movementStartTime = Time.time;
	}

	private void Move(Vector3 direction){
		// Flattened so the asset only turns about the vertical axis.
		direction.y = 0;
		float movement = 1;
		// During the first accelerationTime seconds the curve is sampled at elapsed divided by
		// accelerationTime. For example, 1 s into a 2 s ramp samples 0.5. After that, speed is 1.
		if(Time.time - movementStartTime < accelerationTime){
			movement = movementCurve.Evaluate((Time.time - movementStartTime) / accelerationTime);
		}
		asset._animation.Run(movement);
		RotateSourceTowards(direction);
	}

	public override void Collide(Collision hit){
		//if the currentTarget is hit, this is what we were looking for: kill this power
		X_Asset asset = hit.gameObject.GetComponent<X_Asset>();
		// The target is matched by id rather than by reference.
		if(null != currentTarget && null != asset && asset.GetId() == currentTarget.GetId())
		{
			isActive = false;
			movementStartTime = 0;
			Destroy(navAgentObject);
			hasReachedTarget = true;
		}
	} 

	protected bool HasReachedTarget(){
		if(null != currentTarget){
			float maxWidthOfX_Asset = currentTarget.anatomy.GetMaxWidthBounds();
			// Arrived when the gap to the target's surface is at most the target's own maximum
			// width, or when a collision has already set the flag.
			return maxWidthOfX_Asset >= GetDistance()  ||  hasReachedTarget;
		}
		return false;
	}
	protected void RotateSourceTowards(Vector3 direction){

		if (direction != Vector3.zero)
		{
			direction.y = 0;
			// Looks along the negated direction, so the asset's local back faces the way it
			// travels.
			Quaternion targetRotation = Quaternion.LookRotation(-direction);

			// using rigidbodies instead of transforms avoids colliding directly after rotation
			asset._rigidbody.MoveRotation (targetRotation);
		}
	}
}
