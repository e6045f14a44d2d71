using UnityEngine;
using System.Collections;

/// <summary>
/// Drives a car through the car controller while a countdown timer runs, and takes a point off
/// every tenth of a second.
/// </summary>
public class X_Controls_Car : X_Controls
{
	private RCC_CarControllerV3 carController;
	private float seconds;
	private float assetDefaultDrag;
	
	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization(game, asset);

		//Set car controller
		carController = asset.GetComponent<RCC_CarControllerV3>();
		// Kept so the drag can be put back after HardstopCar pins the body with infinite drag.
		assetDefaultDrag = asset._rigidbody.drag;
		
		//Force car controll stop
		if(carController) {
			// The car controller is stopped at setup so the car takes no input until
			// StartControls.
			carController.StopControls();
		}
	}

	public override void OnSubStateChangeSpecific(GuiSubState subState) {
		base.OnSubStateChangeSpecific(subState);
		
		//Car timer start and stop
		if(subState == GuiSubState.editorPlay || subState == GuiSubState.playPlay) {
			// The timer starts and stops on sub-state changes even when this asset is not the
			// player, since this code runs after the base call's early returns.
			game.gui.guiPlay.guiIngame.ingameTimer.StartTimer();
		}
		if(subState == GuiSubState.editorActive || subState == GuiSubState.playPause) {
			game.gui.guiPlay.guiIngame.ingameTimer.StopTimer();
		}
	}

	public override void StartControls() {		
		base.StartControls();

		//Start car timer
		game.gui.guiPlay.guiIngame.ingameTimer.ResumeTimer();

		//Start car mode
		StartCarMode();
	}

	public override void StopControls() {
		base.StopControls();

		//Stop car timer
		game.gui.guiPlay.guiIngame.ingameTimer.PauseTimer();

		//Stop asset to ground if you're in flying car mode
		StopCarMode();
	}

	/// <summary>
	/// This runs every frame, but scoring and fail checks only run in the play sub-states; they
	/// are not limited by CheckControls.
	/// </summary>
	void Update () {
		if(game.gui.guiSubState == GuiSubState.editorPlay || game.gui.guiSubState == GuiSubState.playPlay) {
			CountSeconds();
		}
	}

	//Override in parent class
	public override void ControlsPlaymode() {}

	private void StartCarMode() {
		//Start using car camera
		game.controls.cameras.ChangeCamera("car");
		
		//Use driving control script
		if(carController) {
			// OnGetCars comes before StartControls on the car controller, and the order is kept.
			carController.OnGetCars();
			carController.StartControls();
			
			//Follow this asset
			game.controls.cameras.playerCameraCar._playerCar = asset.transform;
			// The car camera target is snapped to the car at once, so the camera starts on it
			// instead of moving in from its old spot.
			game.controls.cameras.playerCameraCar._playerCar.transform.position = asset.transform.position;

			//Start engine by force
			if(!carController.engineRunning) {
				// The bonus and the reset of the score counter happen only when the engine was
				// off. A car that is already running gets neither.
				carController.KillOrStartEngine();
				
				//Add score if engine started by default
				game.gui.guiPlay.guiIngame.Score(100f);
				seconds = 0;
			}
		}
	}

	/// <summary>
	/// Restoring a snapshot stops the car without calling base, so the timer is not paused here.
	/// </summary>
	public override void OnRestoreSnapshot () {
		StopCarMode();
    }

	private void StopCarMode() {
		//Stop asset to get grounded after disable vehicle
		if(game.gui.guiSubState != GuiSubState.playVictory && game.gui.guiSubState != GuiSubState.editorVictory) {
			// The hard stop is skipped on victory screens. It runs on the game object so it keeps
			// going whatever this component does meanwhile.
			game.StartCoroutine(HardstopCar());
		}

		if(carController) {
			carController.StopControls();
		}

		//Make sure that car controls are not dragging to right or left
		foreach(RCC_UIController uiController in game.controls.gameplayControls.GetCarControls().GetComponentsInChildren<RCC_UIController>()) {
			// Clears any held steering buttons so the car does not keep turning on the next start.
			uiController.pressing = false;
		}
	}

	/// <summary>
	/// Kinematic plus infinite drag holds the body still for half a second, then physics is handed
	/// back with the stored drag.
	/// </summary>
	IEnumerator HardstopCar() {
		asset._rigidbody.velocity = Vector3.zero;
		asset._rigidbody.angularVelocity = Vector3.zero;
		asset._rigidbody.isKinematic = true;
		asset._rigidbody.drag = Mathf.Infinity;

		yield return new WaitForSeconds(.5f);

		asset._rigidbody.drag = assetDefaultDrag;
		asset._rigidbody.isKinematic = false;
	}

	private void CountSeconds() {
		//Skip scoring if this car isn't the player; StopControls pauses the timer
		if(asset != game.assets.currentPlayerAsset) {
			return;
		}else if(asset == game.assets.currentPlayerAsset) {
			CheckFail();

			seconds += Time.deltaTime;
			// One point off each 0.1 s gives 10 points lost per second of driving.
			if(seconds >= .1f) {
				game.gui.guiPlay.guiIngame.Score(-1);//10 points per second
				seconds = 0;
			}
		}
	}

	public void CheckFail() {
		//Check fail, timer runs out
		if(game.gui.guiPlay.guiIngame.ingameTimer.timer < 0) {
			game.gui.guiPlay.guiIngame.ingameTimer.timer = 0;
			game.gui.guiPlay.guiIngame.ingameTimer.StopTimer();
			game.gui.CallFailure();
		}
	}

	public override void Recycle() {
		base.Recycle();
	}
}
