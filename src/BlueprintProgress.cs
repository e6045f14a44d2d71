/*
 * Sets the step number to 1, then calls CheckForStep roughly every three seconds, resetting its
 * timer each time.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlueprintProgress : MonoBehaviour {
	public Text text;
	public int stepNumber {get;set;}
	
	Blueprint blueprint;
	
	float counter;
	
	private Game game;
	
	public void Initialization(Game game) {
		this.game = game;
		
		stepNumber = 1;
		
		AssignPack();
	}
	
	void Update () {
		counter += Time.deltaTime;
		
		if (counter>3.0f) {
			counter = 0.0f;
			CheckForStep();
		}
	}
	
	void CheckForStep() {
	}
	
	void AssignPack() {
	}
}
