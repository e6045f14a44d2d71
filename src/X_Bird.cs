/*
 * Character asset that, when blasted, plays the blast sound and spawns a feather blast at its
 * position, passing itself so the particles take its main colour.
 */
using UnityEngine;

public class X_Bird : X_CharacterAsset
{
	#region references

	public FeatherBlast featherBlast;
	public GameObject featherPrefab;

	#endregion

	#region properties	

	Vector3? oldPosition;
	float move;

	#endregion

	#region lifecylce management	

	public override void Update ()
	{
		base.Update ();
	}

	public override void OnBlast ()
	{
		base.OnBlast ();
		_audio.PlaySound ("blast");
		GameObject burst = (GameObject)Instantiate (featherBlast.gameObject, transform.position, Quaternion.identity); 
		burst.GetComponent<FeatherBlast> ().Initialization (game, this);
	}

	#endregion

}
