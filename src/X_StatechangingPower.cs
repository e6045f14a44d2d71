using UnityEngine;

public class X_StatechangingPower : X_Power {

	public bool isActive;



	public override void Recycle(){
		base.Recycle();
		isActive = false;
	}
	public override void DoPower(){
		// Each call flips between running and stopped; Recycle resets to stopped.
		isActive = !isActive; //let me be activated or deactivate the routine every frame
	}
}
