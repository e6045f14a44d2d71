using UnityEngine;

using UnityEngine.UI;

//This class is the interface between the player control script and the UI controller
public class ControlsInterface : MonoBehaviour
{
	
	protected Game game;
	
	/// <summary>
	/// Set only when both child interfaces were found, so switching never touches a missing one.
	/// </summary>
	bool interfacesAssigned = false;
	
	ControlsInterfaceMobile mobile;
	ControlsInterfaceDesktop desktop;
	
	public X_Controls controls {
		get;
		set;
	}
	
	public virtual void Initialization (Game game)
	{
		
		this.game = game;
		
		mobile = GetComponentInChildren<ControlsInterfaceMobile>();
		desktop = GetComponentInChildren<ControlsInterfaceDesktop>();
		
		if (mobile && desktop)
			interfacesAssigned = true;
	}
	
	public void SwitchMobileDesktop ()
	{
		if(!interfacesAssigned)
			return;
		
		mobile.gameObject.SetActive(!game.controls.useMouse);
		desktop.gameObject.SetActive(game.controls.useMouse);
		
	}
	
	public void Activate (bool onOff)
	{
		
		GetComponent<Canvas> ().enabled = onOff;
		SwitchMobileDesktop();
		
	}
	
	public void SetPlayer (X_Controls controls)
	{
		
		this.controls = controls;
		
	}
	
	//USER INPUT
	public virtual bool Update ()
	{
		//If the interface is not active, dont read the inputs
		if (!GetComponent<Canvas> ().enabled)
			return false;
		
		//If a player object was not yet assigned  do nothing
		if (controls == null)
			return false;
		// A player may be set while its asset is not yet there, so both are checked.
		if (controls.asset == null)
			return false;
		
		//If the player is dead, do nothing
		if (controls.asset.isDead)
			return false;
		
		//Check if mouse or touch should be used
		if (game.controls.useMouse) {
			InputsMouse ();
		} else {
			InputsTouch ();
		}
		return true;
	}
	
	//USER INPUT TOUCH
	public virtual void InputsTouch(){
	
	}
	
	//USER INPUT DESKTOP
	public virtual void InputsMouse(){
		
	}
}
