/*
 * Draws one cooldown gauge for a shot in a power's pipeline. Each frame it shows itself while the
 * shot's cooldown is still running and places itself over the asset's body center, offset by its
 * slot so that several gauges sit side by side.
 */
using UnityEngine;
using  UnityEngine.UI;

public class GuiCooldown : MonoBehaviour
{
	Game 			game;
	ShotInPipeline	shot;
	X_Power			power;
	int				shotsInPipeline;
	int				slotIndex;	//position in pipeline
	
	public Image	background;
	public Image	filler;

	bool 			visible = false;

	/* ******************************	INITIALIZATION & RELEASE 	****************************** */
	public void Initialization(Game game, ShotInPipeline shot, X_Power power, int slotIndex, int shotsInPipeline)
	{
		this.game = game;
		this.shot = shot;
		this.power = power;
		this.slotIndex = slotIndex;
		this.shotsInPipeline = shotsInPipeline;

		Color color = power.asset.mainColor;
		filler.color = color;
		background.color = new Color(color.r, color.g, color.b, 0.2f);
		SetVisible(false);
	}

	/* ******************************	UPDATE & DRAWING 	****************************** */
	void Update()
	{
		Enabling();
		Positioning();
	}
	void Enabling()
	{
		// Visible while fewer than cooldown seconds have passed since the shot's counter time.
		SetVisible(Time.time - shot.GetCooldownCounter() < shot.cooldown);
	}
	void SetVisible(bool onOff)
	{
		if(visible == onOff)
			return;

		visible = onOff;
		background.enabled = onOff;
		filler.enabled = onOff;
	}
	void Positioning()
	{
		if(visible == false)
			return;

		if(power == null || power.asset == null)
			return;

		Vector3 worldPosition = power.asset.anatomy.bodyCenter.position;
		// Slots are spaced 40 screen units apart and centered: 3 shots give offsets -40, 0 and 40,
		// and 2 shots give -20 and 20, using integer arithmetic.
		transform.position = game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().WorldToScreenPoint(worldPosition) + new Vector3(slotIndex*40 - (shotsInPipeline - 1)*40/2, 0, 0);
		// Fill grows from 0 to 1 over the cooldown, e.g. 0.5 s into a 2 s cooldown gives 0.25.
		filler.fillAmount = (Time.time - shot.GetCooldownCounter()) / shot.cooldown;
	}
}
