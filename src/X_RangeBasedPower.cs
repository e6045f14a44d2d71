using UnityEngine;

/// <summary>
/// Base for powers that move toward a target; subclasses supply the target through
/// GetClosestTarget.
/// </summary>
public class X_RangeBasedPower : X_StatechangingPower {

	protected X_Asset currentTarget;


	public override void Recycle(){
		base.Recycle();
		currentTarget = null;
	}

	protected virtual X_Asset GetClosestTarget(){
		//to overwrite
		//all range-based-powers have in common, that they are moving to a target, so they need to find it
		return null;
	}
	/// <summary>
	/// Measures to the target's edge, not its centre: centres 5 apart with max width 1.5 give 3.5.
	/// currentTarget must be set.
	/// </summary>
	protected float GetDistance(){
		return Vector3.Distance(asset.transform.position, currentTarget.transform.position) - currentTarget.anatomy.GetMaxWidthBounds();
	}
}
