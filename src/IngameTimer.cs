using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown shown as minutes and seconds; timerDuration is the start value and timer is the
/// remaining time.
/// </summary>
public class IngameTimer : MonoBehaviour {
	private Game game;
	public Text text;
	public float timer { get; set; }
	private float timerDuration;
	private bool active;

	/// <summary>
	/// Initialization the specified game.
	/// </summary>
	/// <param name="game">Game.</param>
	public void Initialization(Game game){
		this.game = game;
	}
	/// <summary>
	/// Sets the duration of the timer.
	/// </summary>
	/// <param name="setTimerDuration">Set timer duration.</param>
	/// <param name="relative">If set to <c>true</c> relative.</param>
	public void SetTimerDuration(float setTimerDuration, bool relative) {
		if (relative) {
			timerDuration += setTimerDuration;
		} else {
			timerDuration = setTimerDuration;
		}
	}

	/// <summary>
	/// Sets the timer.
	/// </summary>
	/// <param name="setTimer">Set timer.</param>
	/// <param name="relative">If set to <c>true</c> relative.</param>
	public void SetTimer(float setTimer, bool relative) { 
		if (relative) {
			timer += setTimer;
		} else {
			timer = setTimer;
		}
	}

	public void OnSubstateChange() {
	}

	/// <summary>
	/// Starts the timer.
	/// </summary>
	public void StartTimer() {
		// Durations under 0.1 seconds count as no timer, so the text stays hidden and Update does
		// nothing.
		if (timerDuration < 0.1f) {
			return;
		}
		// Rewinding before activation makes every start count down from the full duration.
		RewindTimer();
		text.enabled = true;
		active = true;
	}

	/// <summary>
	/// Stops the timer.
	/// </summary>
	public void StopTimer() {
		RewindTimer();
		text.enabled = false;
		active = false;
	}

	/// <summary>
	/// Resumes the timer.
	/// </summary>
	public void ResumeTimer() {
		text.enabled = true;
		active = true;
	}

	/// <summary>
	/// Pauses the timer.
	/// </summary>
	public void PauseTimer() {
		text.enabled = false;
		active = false;
	}

	/// <summary>
	/// Rewinds the timer.
	/// </summary>
	public void RewindTimer() {
		timer = timerDuration;
	}

	void Update() {
		if (!active) {
			return;
		}
	
		// A duration set to zero or below while running stops and hides the timer on the next
		// frame.
		if (timerDuration <= 0.0f) {
			StopTimer();
			return;
		} 

		// Nothing here stops at zero, so timer goes negative and the text keeps updating while
		// active.
		timer -= Time.deltaTime;
		// Casting to int truncates, e.g. timer 125.7 gives 2 minutes and 5 seconds, shown as
		// "2:05".
		int minutesLeft = (int)timer / 60;
		int secondsLeft = (int)timer - (minutesLeft * 60);
		string zero = string.Empty;
		// Pads single-digit seconds with a leading zero so 65 seconds shows "1:05" rather than
		// "1:5".
		if (secondsLeft < 10) {
			zero = "0";
		}
		text.text = string.Empty + minutesLeft + ":" + zero + secondsLeft;
	}
}
