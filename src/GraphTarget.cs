/*
 * Spawns a graph node near the target when E is pressed; each spawned node adds itself to
 * graphNodes.
 */
using UnityEngine;
using System.Collections.Generic;

public class GraphTarget : MonoBehaviour
{
	public GraphNode graphNode;

	public float targetDistance = 10;

	public List<GraphNode> graphNodes = new List<GraphNode>();

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.E))
		{
			// Integer Random.Range excludes its maximum, so offsets are whole numbers from -20 to
			// 19.
			Instantiate(graphNode, transform.position + new Vector3(Random.Range(-20, 20), 0, Random.Range(-20, 20)), Quaternion.identity);
		}
	}
}
