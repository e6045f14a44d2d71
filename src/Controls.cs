/*
 * Holds the control subsystems. Initialization passes the game to each in a fixed order, cameras
 * last, and substate changes are forwarded to the cameras.
 */
using UnityEngine;

public class Controls : MonoBehaviour {
	private Game game;
	public SelectAndDrag selectAndDrag;
	public TalnovoTouchController talnovoTouchController;
	public Grid grid;
	public GameplayControls gameplayControls;
	public GameMechanics gameMechanics;
	public Cameras cameras;
	
	public float swipeSpeed = 3;
	
	public bool useMouse {get;set;}
	
	
	public void Initialization(Game game) {
		this.game = game;
		
		// Read once here; later changes to the switch are not mirrored.
		useMouse = game.switchMouseTouch.useMouse;
		selectAndDrag.Initialization(game);
		talnovoTouchController.Initialization(game);
		grid.Initialization(game);
		gameplayControls.Initialization(game);
		gameMechanics.Initialization(game);
		cameras.Initialization(game);
	}
	
	public void OnSubstateChange() {
		cameras.OnSubstateChange();
	}
}
