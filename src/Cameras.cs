/*
 * Registers each camera rig under a string key, initializes those that are TalnovoCamera
 * instances, and keeps one rig active. ChangeCamera deactivates every rig, activates the requested
 * one and stores its child Camera as activeCamera. Entering the editorActive substate switches
 * back to the world camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cameras : MonoBehaviour {
	private Game game;
	public EditorCamera editorCamera;
	public PlayerCameraBirdview playerCameraBirdview;
	public PlayerCameraFirstperson playerCameraFirstperson;
	public PlayerCameraThirdperson playerCameraThirdperson;
	public PlayerCameraChopper playerCameraChopper;
	public RCC_Camera playerCameraCar;
	
	Dictionary<string, MonoBehaviour> cameras;
	
	public Camera activeCamera {get;set;}

	public void Initialization(Game game) {
		
		this.game = game;
		
		cameras = new Dictionary<string, MonoBehaviour>();
		// Keys must be unique, because Dictionary.Add throws on a duplicate.
		cameras.Add("world", editorCamera);
		cameras.Add("playerBirdview", playerCameraBirdview);
		cameras.Add("playerFirstperson", playerCameraFirstperson);
		cameras.Add("playerThirdperson", playerCameraThirdperson);
		cameras.Add("playerChopper", playerCameraChopper);
		cameras.Add("car", playerCameraCar);
		
		//init all cameras
		foreach(KeyValuePair<string, MonoBehaviour> pair in this.cameras) {
			if (pair.Value is TalnovoCamera) {
				(pair.Value as TalnovoCamera).Initialization(game);
			}
		}
		
		ChangeCamera("world");
	}
	
	public void OnSubstateChange() {
		if (game.gui.guiSubState == GuiSubState.editorActive) {
			ChangeCamera("world");
		}
	}
	
	void DisableCameras() {
		foreach(KeyValuePair<string, MonoBehaviour> pair in this.cameras) {
			pair.Value.gameObject.SetActive(false);
		}
	}
	
	public void ChangeCamera(string toCamera) {
		// An unknown key leaves the current camera unchanged.
		if (!cameras.ContainsKey(toCamera)) {return;}
		
		DisableCameras();
		MonoBehaviour newCam = cameras[toCamera];
		newCam.gameObject.SetActive(true);
		
		// activeCamera is the first Camera found under the new rig, or null if it has none.
		activeCamera = newCam.GetComponentInChildren<Camera>();
	}

}
