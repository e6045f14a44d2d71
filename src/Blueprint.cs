/*
 * Fills a blueprint step panel's number and assignment text through chained setters.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blueprint : Panel
{
	public Text stepNumber;
	public Text assignment;
	public Button confirmButton;

	public Blueprint SetStepNumber(int stepNumber)
	{
		// Steps are zero-based, so step 0 is shown as 1.
		this.stepNumber.text = (stepNumber + 1).ToString();
		return this;
	}
	
	public Blueprint SetAssignment(string assignment)
	{
		this.assignment.text = assignment;
		return this;
	}
}
