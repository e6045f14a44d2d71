/*
 * Base for screen-space handles that follow an asset and turn vertical pointer motion into an edit
 * while dragged. Pressed starts a drag, and Update stops it on mouse release or, in touch mode,
 * whenever fewer than two touches are down. Subclasses override Update, call this one, then read
 * mousePos and oldMousePos.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gizmo : MonoBehaviour {
	
	public X_Asset asset { get; set; }
	protected Game game;
	public Image image { get; set; }

	protected float mousePos;
	protected float oldMousePos;
	public bool dragging { get; set; }
	
	public void Initialization( Game game ){
		
		this.game = game;
		image = GetComponent<Image>();
		
		InitChild();
	}
	
	protected virtual void InitChild(){}

	public virtual void BeginDrag( X_Asset asset ){

		this.asset = asset;
		dragging = true;
	}
	
	public virtual void StopDrag(){

		dragging = false;
	}
	
	protected virtual void Update(){

		UpdatePosition();
		
		if( game.switchMouseTouch.useMouse ){
			
			if( Input.GetMouseButtonUp( 0 ) ){
				StopDrag();
			}
		}
		else if( Input.touchCount < 2 ){
			StopDrag();
		}

	}

	public virtual void SetActive( bool onOff ){
		
		GetComponent<Button>().enabled = onOff;
		GetComponent<Image>().enabled = onOff;
	}

	public void UpdatePosition(){
		
		if( asset != null ){

			Transform t = asset.transform;
			
			if( asset.anatomy.bodyCenter ){
				t = asset.anatomy.bodyCenter.transform;
			}
	
			// Offset to the right by a fifteenth of the screen width, for example 128 px on a 1920
			// px screen.
			transform.position = Camera.main.WorldToScreenPoint( t.position ) + new Vector3( Screen.width/15f, 0, 0 );
		}
	}

	public void Pressed(){
		BeginDrag( asset );
	}
}
