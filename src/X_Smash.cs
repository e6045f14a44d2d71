/*
 * An attack power for character assets. It plays the attack animation and sound, then casts three
 * short rays from just above the asset. Any rigidbody hit is pushed along the ray and given a
 * random spin, the attacker recoils, and the struck asset is faced and plays a hit sound. A strike
 * effect in the asset's main colour is spawned for each ray.
 */
using UnityEngine;

public class X_Smash : X_AttackingPower {

	public GameObject strikeEffectPrefab;
	public GameObject sparksEffectPrefab;
	
	private float force = 3000.0f;

	public override void DoPower(){
		Smash();
	}

	private void Smash(){
		if(asset.characterAsset == null)
			return;

		// These are sideways offsets in local space. Combined with -1.5 on local z, the rays fan
		// out behind-left, straight behind and behind-right of the asset's forward axis.
		float[] attackDirections = {-0.5f, 0, 0.5f};
		asset._animation.PlayAnimation("attack");
		asset._audio.PlaySound("smash", soundBundles);
		foreach(float direction in attackDirections){
			RaycastHit hit;
			Vector3 v3From = asset.transform.position + new Vector3(0, 0.2f, 0);
			Vector3 v3To = asset.transform.position + new Vector3(0, 0.2f, 0) + asset.transform.TransformDirection(direction, 0, -1.5f);
			Debug.DrawLine(v3From, v3To, Color.red);
			if (Physics.Linecast(v3From, v3To, out hit))
			{
				Rigidbody rigidbody = hit.transform.GetComponent<Rigidbody>();
				// The attacker's own rigidbody is excluded, so a ray hitting the asset itself
				// applies no force.
				if(rigidbody && rigidbody != asset._rigidbody)
				{

					//I just applied a force to the rigidbody in the direction of the ray with a magnitude in Newton's
					rigidbody.AddForce(force * Vector3.Normalize(v3To-v3From));
					// Torque on each axis is drawn uniformly between -3000 and 3000 when the
					// default force is used.
					rigidbody.AddRelativeTorque(Random.Range(-force, force), Random.Range(-force, force), Random.Range(-force, force));

					Vector3 explosionForce = 1.0f * (force) * Vector3.Normalize(v3To - v3From);
					// A body under gravity recoils through physics. Otherwise the recoil goes to a
					// child character controller, if one exists.
					if(asset._rigidbody.useGravity){
						asset._rigidbody.AddForce(-explosionForce); // add force to launch oneself back
					}else{
						if(asset.GetComponentInChildren<X_Controls_CharacterController>()){
							asset.GetComponentInChildren<X_Controls_CharacterController>().ApplyImpact(-explosionForce);
						}
					}

					GameObject sparks = (GameObject) UnityEngine.Object.Instantiate(sparksEffectPrefab, hit.point, asset.transform.rotation);
				}
				X_Asset otherAsset = hit.transform.GetComponent<X_Asset>();
				if(otherAsset && otherAsset != asset){
					asset.transform.LookAt(new Vector3(otherAsset.transform.position.x, asset.transform.position.y, otherAsset.transform.position.z)); 
					// Looking at the target and then turning 180 degrees points local -z, the
					// direction the rays use, toward the struck asset.
					asset.transform.Rotate(0, 180, 0);
					otherAsset._audio.PlaySound("getattacked");
				}
			}
			// This runs for every ray, hit or not, so each smash spawns three strike effects.
			GameObject strikeObject = (GameObject) UnityEngine.Object.Instantiate(strikeEffectPrefab, asset.transform.position, asset.transform.rotation);
			strikeObject.GetComponent<StrikeEffect>().SetColor(asset.mainColor);
		}
	}
}
