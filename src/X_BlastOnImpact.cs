using UnityEngine;

public class X_BlastOnImpact : X_Blast
{	
	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization(game, asset);
	}

	public override void Blast() {
		base.Blast();
	}

	public override void Collide(Collision hit) {
		//Only blast if relative velocity is greater than 8 (Crashing sound sample)
		if(hit.relativeVelocity.magnitude > 8 && !asset.isInStack) {
			Blast();
		}
	}
}
