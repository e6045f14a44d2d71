/*
 * Loading bar whose fill eases toward stepReached / totalSteps while a spinner turns. SetSteps
 * resets progress to one reached step and RegisterStepReached adds one more. StartLoading restarts
 * the animation coroutine on the Game, and StopLoading lets it end on its next frame with the bar
 * full.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FillLoading : Panel 
{
    public delegate void CallBack();

	private Game game;

	public Image image;
	public float totalSteps = 1;
	public float stepReached = 1;

	private bool isRunning;
	private IEnumerator stepsRoutine;

	public RectTransform spinner;

	public void Initialization (Game game) 
	{
		this.game = game;
	}

	public void SetSteps(float totalSteps)
	{
		this.stepReached = 1f;
		this.totalSteps = totalSteps;
	}

	public void RegisterStepReached()
	{
		stepReached += 1;
	}

	public void StartLoading()
	{
		spinner.rotation = Quaternion.identity;

		if (stepsRoutine != null) game.StopCoroutine(stepsRoutine);
		
		isRunning = true;

		stepsRoutine = StepsRoutine();
		
		game.StartCoroutine(stepsRoutine);
	}

	public void StopLoading()
	{
		isRunning = false;
	}

	private IEnumerator StepsRoutine()
	{
		while (isRunning)
		{
			// Turns the spinner by -400 degrees per second around z, which is clockwise.
			spinner.Rotate(new Vector3(0, 0, -400) * Time.deltaTime);

            // This equals stepReached / totalSteps; for example, 4 total steps with 2 reached
            // gives 0.5.
            float targetFillAmount = 1f / (totalSteps / stepReached);

            image.fillAmount = Mathf.Lerp(image.fillAmount, targetFillAmount, 5f * Time.smoothDeltaTime);

			yield return null;
		}

		image.fillAmount = 1;
	}
}
