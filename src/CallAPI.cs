/*
 * Component whose only method, Start, has an empty body.
 */
using UnityEngine;

public class CallAPI : MonoBehaviour {

	void Start () {
		
	}
}
