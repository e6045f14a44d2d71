/*
 * Shows an asset's health as a bar that pops up for a few seconds. DisplayHealth starts a 3 s
 * display, Update counts it down and draws, and StopDisplaying collapses the bar to zero. Under a
 * first-person joystick player, the player's bar and its damage taker's bar sit at fixed screen
 * spots at double size; all other bars follow their asset.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
	Game 					game;
	public X_Asset 			asset {get;set;}
	bool 					activatedAsPlayer = false;
	bool 					selectedAsAsset = false;
	public Image  			back;
	public Image  			health;
	
	float 					displayTime;
	float 					displayScale;
	float 					displayLagTime;
	Vector3 				startScale;

	bool 					visible = false;

	/* ******************************	INITIALIZATION 	****************************** */
	public void Initialization(Game game, X_Asset asset)
	{
		this.game = game;
		this.asset = asset;
		
		startScale = back.transform.localScale;
		
		// Background is the asset's color with its RGB darkened to 75%; alpha becomes 0.75a +
		// 0.25, because black has alpha 1.
		back.color = 0.75f * asset.mainColor + 0.25f * Color.black;
		back.transform.localScale = Vector3.zero;
		
		
		StopDisplaying();
	}
	//	DISPLAY HEALTH
	public void DisplayHealth()
	{
		displayTime = 3.0f;
		visible = true;
	}
	//	STOP DISPLAY HEALTH
	public void StopDisplaying()
	{
		displayTime = 0;
		displayLagTime = 1.0f;
		displayScale = 0;
		
		visible = false;
		
		back.transform.localScale = Vector3.zero;
	}
	/* ******************************	UPDATE & GUI 	****************************** */
	void Update()
	{
		if(asset == null)
		{
			// Once the asset reads as null, the bar destroys its own GameObject.
			Destroy(gameObject);
			return;
		}
		
		if(displayTime > 0.0f)
		{
			displayTime 		-= Time.deltaTime;
			if(displayTime <= 0.0f)
			{
				// When the 3 s run out, the bar collapses and a 1 s lag countdown starts; nothing
				// is drawn during it because visible is false.
				StopDisplaying();
			}
		}
		else if(displayLagTime > 0.0f)
		{
			displayLagTime 		-= Time.deltaTime;
		}
		else
		{
			return;
		}
		
		if(visible == true)
			Drawing();
	}
	//draw energy depending on how much is left
	void Drawing()
	{
		float fillAmount = asset.hitpoints / asset.maxHitpoints;
		
		health.fillAmount = fillAmount;
		// Closes 20·deltaTime of the remaining gap each frame, about a third at 60 fps. The target
		// comes from the previous frame's Positioning, so the first frame after StopDisplaying
		// aims at zero.
		back.transform.localScale = Vector3.Lerp(back.transform.localScale, startScale * displayScale, 20.0f * Time.deltaTime);
		
		Positioning();
	}
	void Positioning()
	{
		Vector3 screenPosition = Vector3.zero;
		bool followsAsset = true;
		//sideways joystick
		if(game.assets.currentPlayerAsset && game.assets.currentPlayerAsset.activeControls.GetComponent<X_Controls_Joystick_Firstperson>())
		{
			if(asset == game.assets.currentPlayerAsset)
			{
				// Screen coordinates start at the bottom left, so the player's bar sits at 10% of
				// the height and the damage taker's at 90%, e.g. 108 and 972 on a 1080-pixel
				// screen.
				screenPosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f - Screen.height * 0.4f, 0);
				followsAsset = false;
				displayScale = 2.0f;
			}
			if(asset == game.assets.currentPlayerAsset.damageTaker)
			{
				screenPosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f + Screen.height * 0.4f, 0);
				displayScale = 2.0f;
				followsAsset = false;
			}
		}

		if (followsAsset)
		{
			displayScale = 1.0f;
			screenPosition = asset.transform.position; 
			screenPosition = new Vector3(asset.transform.position.x, asset.anatomy.GetLowerCenterBound(0).y, asset.transform.position.z);
			screenPosition = game.controls.cameras.activeCamera.WorldToScreenPoint(screenPosition);
		}

		transform.position = screenPosition;
	}
}
