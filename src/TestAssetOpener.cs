/*
 * Eases the object toward a point 100 units down world Z, slowing as it nears.
 */
using UnityEngine;

public class TestAssetOpener : MonoBehaviour {
	Vector3 targetPos;
	
	void Start () 
	{
		targetPos = transform.position + new Vector3(0, 0, -100);
	}
	
	void Update () 
	{
		transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 5);
	}
}
