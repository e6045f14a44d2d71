using UnityEngine;

public class BlobShadow : MonoBehaviour {
	Vector3 initialOffset;

	// Use this for initialization
	void Start () 
	{
		// The offset is taken once in world space, so a parent is required.
		initialOffset = transform.position - transform.parent.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = transform.parent.position + initialOffset;
		// The world rotation stays at 90 degrees about X, whatever the parent's rotation is.
		transform.rotation = Quaternion.identity * Quaternion.Euler(90,0,0);
	}
}
