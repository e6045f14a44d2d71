/*
 * Pulls each node toward a shared target with a spring-like force that balances at targetDistance,
 * and pushes nodes apart only when closer than half that distance. Each node finds the object
 * named Target on Awake and registers itself there, so every node sees the others.
 */
using UnityEngine;

public class GraphNode : MonoBehaviour
{
	public GraphTarget graphTarget;

	private Rigidbody _rigidbody;

	protected virtual void Awake()
	{
		graphTarget = GameObject.Find("Target").GetComponent<GraphTarget>();
		_rigidbody = GetComponent<Rigidbody>();

		graphTarget.graphNodes.Add(this);
	}

	protected virtual void FixedUpdate()
	{
		float distance = Vector3.Distance(graphTarget.transform.position, transform.position);
		float delta = distance - graphTarget.targetDistance;
		_rigidbody.AddForce((graphTarget.transform.position - transform.position) * delta, ForceMode.Acceleration);

		foreach (GraphNode node in graphTarget.graphNodes)
		{
			if (node == this) continue;

			float distance2 = Vector3.Distance(node.transform.position, transform.position);
			// Clamped to zero or below, so nodes only repel: with targetDistance 10, nodes 3 apart
			// give 3 - 5 = -2, a push of 6 away; beyond 5 apart there is no force.
			float delta2 = Mathf.Clamp(distance2 - graphTarget.targetDistance / 2, float.NegativeInfinity, 0);

			_rigidbody.AddForce((node.transform.position - transform.position) * delta2, ForceMode.Acceleration);
		}
	}

}
