/*
 * Keeps a UI circle over an equipment holder's screen position, sized from the projected extent of
 * the holder's renderer, and shows it only while it is switched on and the GUI is in editor state.
 * Each Update positions the circle when it is on, eases its scale and sets its visibility. Pointer
 * enter and exit act one frame later: they swap between the ring and full sprites, start or stop a
 * pulsing enlarged scale, and register or clear the holder with game.assets. Initialization must
 * run first, since Update reads game and image.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

[SelectionBase]
public class EquipmentCircle : Panel {
	
	public X_Asset asset { get; set; }
	private Game game;
	public EquipmentHolder equipmentHolder;
	private bool onOff;
	private Image image;
	private float lightAlpha = 1f;
	private float alpha = 1f;
	private bool activated;
	private Vector3 scaledSize;
	public Sprite circleRing;
	public Sprite circleFull;
	private Vector3 targetScale;

	public void Initialization( Game game, X_Asset asset, EquipmentHolder equipmentHolder ){
		
		this.game = game;
		this.asset = asset;
		this.equipmentHolder = equipmentHolder;
		
		image = GetComponentInChildren<Image>();
		image.sprite = circleRing;
		image.color = Color.white;
		image.color = new Color( image.color.r, image.color.g, image.color.b, lightAlpha );

		SwitchOnOff( false );
	}
	
	void Update(){
		
		if( asset == null ){
			return;
		}
		
		if( onOff ){
			Positioning();
		}
		Scaling();
		Enabling();
	}
	
	void Scaling(){
		
		if( !activated ){
			targetScale = scaledSize;
		}
		else{
			// When activated, the scale is 1.2 times the base plus a pulse of up to ±0.05, so a
			// base of 1 swings between 1.15 and 1.25.
			float pingPong = Mathf.Sin( Time.time*10 ) / 20;
			targetScale = 1.2f *scaledSize + new Vector3( pingPong, pingPong, pingPong );
		}
		
		// Eases toward a third of the target; at 60 fps the factor is about 0.33 per frame, and
		// Lerp clamps it to 1 on slow frames.
		transform.localScale = Vector3.Lerp( transform.localScale, targetScale / 3, 20 * Time.deltaTime );
	}
	
	void Enabling(){
		
		image.enabled = game.gui.guiState == GuiState.editor && onOff;

	}
	
	bool CheckPositionOnScreen( Vector2 pos ){
		// The bounds are strict, so a point exactly on a screen edge counts as off-screen and gets
		// scale 0.
		return pos.x < Screen.width && pos.x > 0 && pos.y > 0 && pos.y < Screen.height;
	}

	void Positioning(){

		float additionalScale = 1;
		
		Vector2 pos = Camera.main.WorldToScreenPoint( equipmentHolder.transform.position );
		transform.position = pos;

		if( CheckPositionOnScreen( pos ) ){
			
			if( equipmentHolder._renderer ){
			
				Vector2 max = Camera.main.WorldToScreenPoint( equipmentHolder._renderer.bounds.max );
	
				// Example: a 50 px gap between the centre and the bounds corner, at screen height
				// 768 and scale factor 1, gives 2*50/100*768/768 = 1.
				additionalScale = 2*Vector2.Distance( pos, max ) / 100 * 768 / Screen.currentResolution.height * game.canvas.scaleFactor;
			}
			else{
				additionalScale = 1;
			}
			
			if( game.controls.selectAndDrag.draggedAsset ){
				if( Vector3.Distance( asset.transform.position, game.controls.selectAndDrag.draggedAsset.transform.position ) > 5 ){
					// Hides the circle when the dragged asset is more than 5 units from this
					// circle's asset.
					additionalScale = 0;
				}
			}
		}
		else{
			additionalScale = 0f;
		}
		
		scaledSize = new Vector3( additionalScale, additionalScale );
	}
	
	public void CollideEnter(){
	}
	
	public void CollideExit(){
		
	}
	
	public void PointerEnter(){
		StartCoroutine( "ActiveDeactiveDelay", true );
	}
	
	public void PointerExit(){
		StartCoroutine( "ActiveDeactiveDelay", false );
	}
	
	IEnumerator ActiveDeactiveDelay( bool onOff ){

		// Waits one frame before applying the sprite change and the holder registration.
		yield return 0;
		ActivateCircle( onOff );
		
		if( onOff ){
			game.assets.SetActivatedEquipmentHolder( equipmentHolder );
		}
		else{
			game.assets.SetActivatedEquipmentHolder( null );
		}
	}
	
	public void ActivateCircle( bool onOff ){

		if( onOff ){
			image.sprite = circleFull;
			image.color = Color.white;
			image.color = new Color( image.color.r, image.color.g, image.color.b, alpha );
			activated = true;
		}
		else{
			image.sprite = circleRing;
			image.color = Color.white;
			image.color = new Color( image.color.r, image.color.g, image.color.b, lightAlpha );
			activated = false;
		}
	}
	
	public void SwitchOnOff( bool onOff ){
		
		this.onOff = onOff;
		if( !onOff ){
			targetScale = Vector3.zero;
		}
		
	}
	
}
