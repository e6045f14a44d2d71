/*
 * Keeps the GizmoController given to Initialization, and its per-frame update does nothing.
 */
using UnityEngine;

public class RotationGizmoHandler : MonoBehaviour {

	GizmoController gizmoController;

	public void Initialization (GizmoController gizmoController) {
		this.gizmoController = gizmoController;
	}

	void Update () {

	}
}
