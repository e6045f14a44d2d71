/*
 * Counts a text label toward a target one step at a time, then pops the label's scale once it
 * arrives. Both coroutines run on the Game object, so Initialization must come before CountTo or
 * DoPopout. A new call stops the previous routine of the same kind.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedCounter : MonoBehaviour
{
	public float counterSpeed = 30f;
	public Text valueLabel;

	private Game game;
	private IEnumerator counterRoutine;
	private int currentValue;
	private IEnumerator popoutRoutine;

	public void Initialization(Game game)
	{
		this.game = game;
	}

	public void CountTo(int targetAmount) 
	{
		if(counterRoutine != null) {
			game.StopCoroutine(counterRoutine);
		}
		counterRoutine = CounterRoutine(targetAmount);
		game.StartCoroutine(counterRoutine);
	}

	private IEnumerator CounterRoutine(int targetAmount) 
	{
		// Each step waits until subCounter reaches 1, about 1/30 s at counterSpeed 30, so counting
		// from 0 to 60 takes around 2 s at 60 fps. Equal values go straight to the popout.
		if(currentValue < targetAmount) {
			while(currentValue < targetAmount) {
				var subCounter = 0f;
				while(subCounter < 1f) {
					subCounter += Time.deltaTime * counterSpeed;
					yield return null;
				}
				SetCounterValue(currentValue + 1);
			}

		} else {
			while(currentValue > targetAmount) {
				var subCounter = 0f;
				while(subCounter < 1f) {
					subCounter += Time.deltaTime * counterSpeed;
					yield return null;
				}
				SetCounterValue(currentValue - 1);
			}
		}

		DoPopout();
	}

	public void SetCounterValue(int value) 
	{
		// Also sets the value instantly, and later CountTo calls count from here.
		currentValue = value;
		valueLabel.text = value.ToString();
	}

	public void DoPopout() 
	{
		if(popoutRoutine != null) {
			game.StopCoroutine(popoutRoutine);
		}
		popoutRoutine = PopoutRoutine();
		game.StartCoroutine(popoutRoutine);
	}

	private IEnumerator PopoutRoutine() 
	{
		var counter = 0f;
		// counter advances 7π per second, so the pop lasts about 1/7 s, and sin/2 peaks at 0.5
		// halfway through.
		while(counter < Mathf.PI) {
			var sin = Mathf.Sin(counter);
			var targetScale = Mathfx.Berp(1, 1 + sin/2, counter);
			valueLabel.transform.localScale = new Vector3(targetScale, targetScale, 1);

			counter += Time.deltaTime * Mathf.PI * 7;
			yield return null;
		}

		// Sets exact unit scale after the last partial step.
		valueLabel.transform.localScale = Vector3.one;
	}
}
