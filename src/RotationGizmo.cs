/*
 * While dragging, rotates the asset by the negated vertical pointer movement since the previous
 * frame, so 10 px up gives -10.
 */
using UnityEngine;

public class RotationGizmo : Gizmo {
	
	protected override void Update(){
		
		base.Update();
		Rotating();
		
	}
	
	void Rotating(){
		
		mousePos = Input.mousePosition.y;
		
		if( dragging ){

			float dist = mousePos - oldMousePos;

			if( asset ){
				asset.RotateRelatively( -dist );
			}
		}
	
		oldMousePos = mousePos;
	
	}
}
