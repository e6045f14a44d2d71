/*
 * Base for small pulsing helper buttons tied to a scene asset. Initialization registers the helper
 * on the asset and disables its image. Update destroys the helper once the asset is gone, and
 * otherwise pulses the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionNoteHelper : MonoBehaviour
{
	public Game game { get; set; }
	public X_Asset asset { get; set; }

	protected Image button;

	public virtual void Initialization(Game game, X_Asset asset)
	{
		this.game = game;
		this.asset = asset;

		this.asset.actionNoteHelper = this;
		// Takes the first Image in the children, and subclasses toggle it to show or hide the
		// helper.
		button = GetComponentInChildren<Image>();
		button.enabled = false;
	}

	public virtual void Update()
	{
		if(asset == null) {
			Destroy(gameObject);
			return;
		}

		Pulsate();
	}

	private void Pulsate() 
	{
		var scale = 1f;

		scale = 0.9f + Mathf.Sin(Time.time * 10)/50f;
		button.transform.localScale = new Vector3(scale, scale, scale) * 1;

	}
}
