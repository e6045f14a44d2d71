using UnityEngine;

public class X_Burst : X_Explode
{
	public Burst burstPrefab; //burst object
	private Burst burst;
	
	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization(game, asset);
		// One burst is made per power at setup and kept inactive, so DoPower only has to switch it
		// on.
		burst = Object.Instantiate(burstPrefab);
		burst.gameObject.SetActive(false);
		burst.Initialization(game, this);
	}

	public override void Collide(Collision hit) {
		//Call to explode if relative velocity too high
		if(!asset.isInStack) {
			// The threshold scales with hitpoints: an asset with 40 hitpoints bursts above a
			// relative speed of 20.
			if(hit.relativeVelocity.magnitude > asset.hitpoints/2f) {
				DoPower();
			}
		}
	}

	/// <summary>
	/// Explode runs before the burst is shown. Nothing here guards a second call, so each
	/// qualifying hit replays both.
	/// </summary>
	public override void DoPower() {					
		//Call explode
		Explode();	

		//Call burst
		burst.gameObject.SetActive(true);
		burst.DoBurst();
	}
}
