/*
 * Finds a ParticleSystem on this object or one of its children at start and remembers its local
 * position. Each frame it puts the system back at that position and calls Play.
 */
using UnityEngine;

public class StartParticles : MonoBehaviour {
        private ParticleSystem particles;
        private Vector3 startPosition;
	// Use this for initialization
	void Start () {
                particles = this.GetComponentInChildren<ParticleSystem> ();
                startPosition = particles.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {

                if (particles) {
                        particles.transform.localPosition = startPosition;
                        particles.Play ();
                }

	}
}
