/*
 * Each frame turns every joint to face its target and sets the joint's local z scale to the world
 * distance between them, keeping x and y at 1.
 */
using UnityEngine;

public class GizmoHandler : MonoBehaviour {

	GizmoController gizmoController;

	public GizmoJoint[] joints;

	public void Initialization (GizmoController gizmoController) {
		this.gizmoController = gizmoController;
	}

	void Update () {
		for (int i = 0; i < joints.Length; i++) {
			joints [i].transform.LookAt (joints [i].target);
			joints [i].transform.localScale = new Vector3 (1.0f, 1.0f, Vector3.Distance (joints [i].transform.position, joints [i].target.position));
		}
	}
}
