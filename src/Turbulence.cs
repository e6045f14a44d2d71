/*
 * Spreads spring strength along a chain of child hinge joints, and about turbulenceFrequency times
 * per second pushes every child rigidbody with one shared random horizontal force.
 */
using UnityEngine;

public class Turbulence : MonoBehaviour
{
	public float turbulenceFrequency = 10;
	public int turbulenceIntensity = 10;
	Rigidbody[] rigidbodies;
	HingeJoint[] joints;
	public float springMultiplier = 1;
	public float damperMultiplier = 1;

	float counter;

	void Awake ()
	{
		rigidbodies = GetComponentsInChildren<Rigidbody>();
		joints = GetComponentsInChildren<HingeJoint>();

		float springScale = 100;
		float springDiff = springScale / joints.Length;
		int i = 0;
		foreach(var joint in joints)
		{
			JointSpring temp = new JointSpring();
			// Spring rises and damper falls with the index; with 4 joints the step is 25, so
			// springs are 0, 25, 50, 75 and dampers are 100, 75, 50, 25 before the multipliers.
			temp.spring = springDiff * i * springMultiplier;
			temp.damper = springDiff * (joints.Length - i) * damperMultiplier;
			joint.spring = temp;
			i++;
		}
	}

	void FixedUpdate()
	{
		counter += Time.deltaTime;
		if(counter >= 1f/turbulenceFrequency)
		{
			counter = 0;
			Vector3 force = new Vector3(Random.Range(-turbulenceIntensity, turbulenceIntensity), 0, Random.Range(-turbulenceIntensity, turbulenceIntensity));
			foreach(var rb in rigidbodies)
			{
				rb.AddForce(force);
			}
		}
	}
}
