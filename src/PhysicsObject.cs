/*
 * Caches a transform's starting parent and local pose and switches its Rigidbody and Collider
 * together, so an object can be simulated and later restored; Setup must run before Enable or
 * Reset, which use the cached components.
 */
using UnityEngine;

public class PhysicsObject : MonoBehaviour 
{
	[HideInInspector] public Rigidbody _rigidbody;
	[HideInInspector] public Collider _collider;

	Transform initialParent;
	Vector3 initialPosition;
	Quaternion initialRotation;

	public PhysicsObject Setup()
	{
		StoreInitialValues();

		_rigidbody = GetComponent<Rigidbody>();
		_collider = GetComponent<Collider>();

		return this;
	}

	public PhysicsObject StoreInitialValues()
	{
		initialParent = transform.parent;
		initialPosition = transform.localPosition;
		initialRotation = transform.localRotation;

		return this;
	}

	public PhysicsObject Enable(bool status)
	{
		_rigidbody.isKinematic = !status;
		_collider.enabled = status;

		return this;
	}

	public PhysicsObject Reset()
	{
		Enable(false);
		transform.parent = initialParent;
		transform.localPosition = initialPosition;
		transform.localRotation = initialRotation;

		return this;
	}
}
