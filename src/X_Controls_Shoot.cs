/*
 * Fires shots on a click or tap from a pipeline of entries, each with its own cooldown and
 * on-screen cooldown indicator. Initialization builds each entry's indicator and instantiates its
 * shot under this controller at the first muzzle. ControlsPlaymode ignores input that lands on UI
 * and passes anything else to gameMechanics as a shot request. FireRequestetShoot then fires the
 * first entry whose cooldown has run out.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable so that shotPrefab and cooldown can be set per entry in the inspector.
/// </summary>
[System.Serializable]
public class ShotInPipeline {
	public Shot shotPrefab;
	public Shot shot { get; set; }
	
	public float cooldown;
	/// <summary>
	/// Time of the last shot, or of Initialization before any shot has been fired.
	/// </summary>
	private float cooldownCounter;
	
	private GameObject guiCooldown;
	
	private X_Controls_Shoot controlsShoot;
	private Game game;
	
	public void Initialization(Game game, X_Controls_Shoot controlsShoot, int i) {
		this.game = game;
		this.controlsShoot = controlsShoot;
		
		// Starting the counter at the current time means the first shot also waits a full
		// cooldown: a cooldown of 2 set up at t=10 is ready at t=12.
		cooldownCounter = Time.time;
		
		GameObject guiCooldownPrefab = game.gui.guiPlay.guiIngame.guiCooldownPrefab;
		guiCooldown = (GameObject)GameObject.Instantiate(guiCooldownPrefab, Vector3.zero, Quaternion.identity);
		// The indicator receives this entry, its index and the number of entries in the pipeline.
		guiCooldown.GetComponent<GuiCooldown>().Initialization(game, this, controlsShoot, i, controlsShoot.shotsPipeline.Count); 
		guiCooldown.transform.parent = game.gui.guiPlay.guiIngame.ingameOn3D.transform;
	}

	public void onRemove() {
		shot.OnRemove();
		Object.Destroy(guiCooldown);
	}
	
	public float GetCooldownCounter() {
		return cooldownCounter;
	}
	
	public bool CheckReady() {
		return Time.time >= cooldownCounter + cooldown;
	}
	
	public void Shoot(Vector3 targetPoint) {
		// Uses Unity's object test, so while shot is missing or destroyed nothing fires and the
		// cooldown is not restarted.
		if (shot) {
			cooldownCounter = Time.time;
			// Shoot
			shot.Shoot(this, cooldown, targetPoint, controlsShoot.asset.anatomy.muzzles[0]);
		}
	}
	
	public void ReloadShot(Shot reloadShot) {
		// Puts a shot back under the controller at the first muzzle, the same place Initialization
		// uses.
		reloadShot.transform.parent = controlsShoot.transform;
		reloadShot.transform.position = controlsShoot.asset.anatomy.muzzles[0].position;
	}
	
	public void OnRestoreSnapshot() {
		if (shot) {
			shot.OnRestoreSnapshot();
		}
	}
}

public class X_Controls_Shoot : X_Controls {
	public List<ShotInPipeline> shotsPipeline = new List<ShotInPipeline>();

	public override void Initialization(Game game, X_Asset asset) {
		base.Initialization(game, asset);

		int i = 0;
		foreach(ShotInPipeline shotInPipeline in shotsPipeline) {
			// The entry is set up before its shot is instantiated, so its indicator already exists
			// while shot is still null.
			shotInPipeline.Initialization(game, this, i);
			// Deligate shot on initialization 
			shotInPipeline.shot = (Shot)Instantiate(shotInPipeline.shotPrefab);
			shotInPipeline.shot.Initialization(game);
			shotInPipeline.shot.transform.parent = this.transform;
			shotInPipeline.shot.transform.position = asset.anatomy.muzzles[0].position;
			i++;
		}
	}
	
	public override void OnRestoreSnapshot() {
		base.OnRestoreSnapshot();
		foreach (ShotInPipeline shotInPipeline in shotsPipeline) {
			shotInPipeline.OnRestoreSnapshot();
		}
	}
	
	public override void OnRemove() {
		base.OnRemove ();
		foreach(ShotInPipeline shotInPipeline in shotsPipeline) {
			shotInPipeline.onRemove();
		}
	}

	public override void DoPower() {}
	
	public override void StartControls() {
		base.StartControls();
		game.controls.cameras.ChangeCamera("world");
	}
	
	public override void StopControls() {
		base.StopControls();
		game.controls.cameras.ChangeCamera("world");
	}
	
	public override void ControlsPlaymode() {
		Vector3 inputPoint = new Vector3 ();	// We need it outsied the if-statement -> Compiler
		
		// Mouse control
		if (game.controls.useMouse) {
			// A click on a UI element is not treated as a shot.
			if (game.eventSystem.IsPointerOverGameObject()){
				return;		
			} else {
				inputPoint = Input.mousePosition;
				if (Input.GetMouseButtonDown(0)) {
					GetShotReady(inputPoint);
				}
			}
		} else {
			// Touch Control
			if (Input.touchCount > 0) {
				Touch[] touches = Input.touches;
				foreach(Touch touch in touches) {
					// Any finger over UI cancels the whole tick, not just that finger.
					if(game.eventSystem.IsPointerOverGameObject (touch.fingerId)) {
						return;
					}
				}
				
				// Only the first touch aims, and only in the frame it begins.
				inputPoint = Input.touches[0].position;
				if (Input.touches[0].phase == TouchPhase.Began) {
					GetShotReady(inputPoint);
				}
			}
		}
		
	}
	
	public void GetShotReady(Vector3 inputPoint) {
		// Nothing is fired here; gameMechanics receives the point together with this controller.
		game.controls.gameMechanics.RequestOneShotFromShootController(inputPoint, this);
	}
	
	public void FireRequestetShoot(Vector3 inputPoint) {
		// Entries are tried in list order and at most one fires per call: if the first is cooling
		// down and the second is ready, the second fires; if none is ready, nothing happens.
		foreach(ShotInPipeline shotInPipeline in shotsPipeline) {
			if (shotInPipeline.CheckReady ()) {
				shotInPipeline.Shoot(inputPoint);
				break;
			}
		}
	}
}
