/*
 * Holds the transform that a GizmoHandler joint aims at and stretches toward.
 */
using UnityEngine;

public class GizmoJoint : MonoBehaviour {

	public Transform target;
}
