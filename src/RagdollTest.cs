using UnityEngine;

public class RagdollTest : MonoBehaviour {
	public X_Frog frog;
	// Use this for initialization
	void Start () 
	{
		// The frog has to be assigned in the Inspector.
		frog._animation.SetRagdollActive(true);
		print("jjljklj");
	}
}
