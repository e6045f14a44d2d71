/*
 * Moves the current player asset forward along z on one of three lanes, switching lanes with the
 * arrow keys or horizontal swipes. Sub-state changes start and stop the controls, and
 * StartControls fixes the centre-lane x. On each playmode tick, Run advances the asset and Steps
 * reads input, which Step turns into a lane change. The lane index track, kept between -1 and 1,
 * is the state that Run and Step share.
 */
using UnityEngine;

public class X_Controls_Runner : X_Controls {
	
	/// <summary>
	/// Forward distance per ControlsPlaymode call; Run does not scale it by Time.deltaTime.
	/// </summary>
	private float speed = 0.03f;
	private float trackWidth = 0.75f;
	private float swipeDistance = 5;
	private float trackXPosition;
	private Vector2 screenDimensions { get; set; }
	/// <summary>
	/// Lane index of -1, 0 or 1, multiplied by trackWidth to give the offset from the centre-lane
	/// x.
	/// </summary>
	private int track = 0;
	private Vector2 touchStart;
	bool running = false;

	public override void OnSubStateChangeSpecific(GuiSubState subState) {
		// Only the asset that is the current player responds to play and pause states.
		if (asset != game.assets.currentPlayerAsset) {
			return;
		}
		if (subState == GuiSubState.editorPlay || subState == GuiSubState.playPlay) {
			StartControls();
		} else if (subState == GuiSubState.editorActive || subState == GuiSubState.playPause) {
			StopControls();
		}
	}

	public override void Initialization (Game game, X_Asset asset) {
		base.Initialization (game, asset);
		screenDimensions = new Vector2(Screen.width, Screen.height);
		// Sets up one target line per lane, at -trackWidth, 0 and trackWidth from the asset.
		asset.SetUpTargetLine (new Vector3 (-trackWidth, 0, 0), 0, 2);
		asset.SetUpTargetLine (new Vector3 (0, 0, 0), 0, 2);
		asset.SetUpTargetLine (new Vector3 (trackWidth, 0, 0), 0, 2);
	}

	public override void StartControls() {
		game.controls.cameras.ChangeCamera("player");
		asset._animation.PlayAnimation("run");

		// The lane offset is measured from the centre-lane x at start, so the centre lane is wherever
		// the asset's centre lane was when play began.
		trackXPosition = asset.transform.position.x - trackWidth * track;
		running = true;
		// The reset comes after the offset is taken, so a lane held at stop becomes the new
		// centre: x 2.75 with track 1 gives trackXPosition 2.0, and Run then snaps the asset
		// there.
		track = 0;
	}

	public override void StopControls() {
		game.controls.cameras.ChangeCamera("editor");
		asset._animation.PlayAnimation("idle");

		running = false;
	}
	
	public override bool CheckControls() {
		// Playmode input is handled only between StartControls and StopControls.
		return base.CheckControls () && running;
	}

	public override void ControlsPlaymode() {
		Run ();
		Steps ();
	}

	void Run() {
		// Facing 180° about y on every tick makes the asset's local +x point along world -x, which
		// the Translate calls in Step rely on.
		asset.transform.rotation = Quaternion.Euler(0, 180f, 0);
		// x is rebuilt from the lane on each tick rather than accumulated, so it always lands on a
		// lane centre; y is kept and z grows by speed.
		asset.transform.position = new Vector3(trackXPosition + trackWidth * track, asset.transform.position.y, asset.transform.position.z + speed);
	}

	protected void Jump() {
		print("jump");
	}

	protected void GoLeft() {
		Step (-1);
	}

	protected void GoRight() {
		Step (1);
	}
	

	protected virtual void Steps() {
		if (game.switchMouseTouch.useMouse) {
			if (Input.GetKeyDown("left")) {
				GoLeft();
			}
			if (Input.GetKeyDown("right")) {
				GoRight();
			}
			// This uses GetKey, not GetKeyDown, so Jump runs on every tick the key is held.
			if (Input.GetKey("up")) {
				Jump ();
			}
		} else {
			//touch
			foreach (Touch tap in Input.touches) {
				// A swipe counts only with a single finger, measured from where the touch began to where it ends.
				if (tap.phase == TouchPhase.Began && Input.touchCount == 1) {
					touchStart = tap.position;
				}
				if (tap.phase == TouchPhase.Ended && Input.touchCount == 1) {
					float swipeX = tap.position.x - touchStart.x;
					// The threshold is a fifth of the screen width, so on a 1080-pixel screen a
					// swipe must cover more than 216 pixels.
					if (swipeX > Screen.width / swipeDistance) {
						GoRight();
					} else if (swipeX < -Screen.width / swipeDistance) {
						GoLeft();
					}
				}
			}
		}
	}

	void Step (int direction) {
		// left
		if (direction < 0 && track >= 0) {
			// Translate works in local space, so with the 180° facing a local +x step moves the
			// asset toward world -x, the lower lane; Run recomputes x on the next tick anyway.
			asset.transform.Translate(trackWidth, 0, 0);
			track--;
		}
		// right
		if (direction > 0 && track <= 0) {
			asset.transform.Translate(-trackWidth, 0, 0);
			track++;
		}
	}
}
