/*
 * Draws a guide while its asset is being dragged: a scrolling line at the body centre that follows
 * the editor camera's yaw, and a dot on the flat surface below the asset. FindHoverDragHeight
 * separately steps vertically to find where the asset's collider bounds meet colliders on layer 9.
 * LateUpdate also records how far the asset moved since the previous frame. Initialization must
 * run before LateUpdate, which reads the asset.
 */
using UnityEngine;
using System.Collections.Generic;

[SelectionBase]
[RequireComponent( typeof( LineRenderer ) )]
public class HeightLine : MonoBehaviour {
	
	private Game game;
	private X_Asset asset;
	private Renderer heightRenderer;
	private Renderer helperDotRenderer;
	private Vector3 startScale;
	public Transform heightLine;
	public Transform helperDot;

	private Vector3 movementDelta;
	private Vector3 assetOldPosition;
	
	private Vector3 virtualPoint = new Vector3();
	
	public void Initialization( Game game, X_Asset asset ){
		
		this.game = game;
		this.asset = asset;
		
		heightRenderer = heightLine.GetComponentInChildren<Renderer>();
		helperDotRenderer = helperDot.GetComponent<Renderer>();
		helperDotRenderer.enabled = false;

		// Stores the line's scale times the asset's X scale at set-up, and Draw divides by the
		// current X scale: line scale 1 with asset scale 2 gives 2, then 2/2 = 1.
		startScale = transform.localScale * asset.transform.localScale.x;
		heightRenderer.material.SetColor( "_TintColor", asset.mainColor );
	}
	
	void LateUpdate(){
		
		Draw();
		MovementDelta();
	}
	
	private Vector3 MovementDelta(){
		
		movementDelta = asset.transform.position - assetOldPosition;
		assetOldPosition = asset.transform.position;
		
		return movementDelta;
	}

	
	void Draw(){
		
		if( game == null || game.controls == null ){
			return;
		}
		
		// Shown only for the dragged, draggable asset while it is not over potential equipment and
		// is still at its created scale.
		if( game.controls.selectAndDrag.draggedAsset == asset && asset.draggable && !asset.isOverPotentialEquipment && asset.transform.localScale == asset.createdScale ){

			transform.localScale = startScale / asset.transform.localScale.x * 1;

			transform.rotation = Quaternion.LookRotation( game.controls.cameras.editorCamera.transform.forward );
			
			// Dropping the pitch keeps the line upright while it turns with the camera.
			transform.eulerAngles = new Vector3( 0, transform.eulerAngles.y, transform.eulerAngles.z );
	
			transform.position = asset.anatomy.bodyCenter.position;

			heightRenderer.enabled = true;
			heightRenderer.material.mainTextureOffset += new Vector2( 0, 1*Time.deltaTime );
	
			helperDotRenderer.enabled = true;
			
			Vector3 dotPos = asset.transform.position;
			// Lifted 0.002 above the surface height so the dot lies just over it.
			dotPos = new Vector3( dotPos.x, asset.FindFlatBelowHeight() + 0.002f, dotPos.z );
			
			helperDot.transform.position = dotPos;
			helperDot.transform.eulerAngles = new Vector3( 90, 0, 0 );
			helperDotRenderer.material.SetColor( "_TintColor", asset.mainColor );	
		}
		else{
			heightRenderer.enabled = false;
			helperDotRenderer.enabled = false;
		}
	}
	
	void OnDrawGizmos(){
	}
	
	public float FindHoverDragHeight(){
		
		Rigidbody rigidbody = asset._rigidbody;
		Collider[] cl = rigidbody.GetComponents<Collider>();
		List<Bounds> blist = new List<Bounds>();
		foreach( Collider c in cl ){
			blist.Add( c.bounds );
		}
		
		float max = asset.anatomy.GetMaxBounds();
		
		virtualPoint = asset.transform.position;
		
		Vector3 centerOffset = asset.anatomy.bodyCenter.position - asset.transform.position;
		
		bool overlapped = false;
		bool firstCheck = false;
		int goDownOrUp = 0;
		
		while( true ){
			
			Collider[] colliders = Physics.OverlapSphere( virtualPoint + centerOffset, max );
			
			overlapped = false;
			// A height at or below zero counts as overlapping.
			if( virtualPoint.y <= 0 ){
				overlapped = true;
			}
			else{
				foreach( Collider c in colliders ){
					
					if( IsAssetItself( c.transform ) ){
						continue;
					}
		
					foreach( Bounds b in blist ){
						if( b.Intersects( c.bounds ) ){
							if( c.gameObject.layer == 9 ){
								overlapped = true;
								break;
							}
						}
					}
				}
			}
			
			if( !firstCheck ){
				// The first test fixes the direction: if it starts overlapped it steps up until
				// clear, and if it starts clear it steps down to the first overlapping height.
				goDownOrUp = overlapped ? 1 : -1;
				firstCheck = true;
			}
			
			if( ( goDownOrUp == 1 && !overlapped ) || ( goDownOrUp == -1 && overlapped ) ){
				break;
			}
	
			// Moves the test point and the copied bounds together in steps of 0.005, so starting
			// clear at y 1.0, forty steps down test y 0.8.
			Vector3 step = Vector3.up * 0.005f * goDownOrUp;
			virtualPoint += step;
			for( int i=0;i < blist.Count; i++ ){
				Bounds b = blist[i];
				b.center += step;
				blist[i] = b;
			}
		}
		
		return virtualPoint.y;
	}
	
	private bool IsAssetItself( Transform other ){
		
		Collider[] cls = asset.GetComponentsInChildren<Collider>();
		foreach( Collider c in cls ){
			if( other == c.transform ){
				return true;
			}
		}
		return false;
	}

	public void OnRemove(){
		heightRenderer.enabled = false;
		helperDotRenderer.enabled = false;
		
		Destroy( gameObject );
	}
	
}
