/*
 * While dragging, scales the asset by the vertical pointer movement divided by 100, so 50 px up
 * gives 0.5.
 */
using UnityEngine;

public class ScaleGizmo : Gizmo {
	
	protected override void Update(){
		
		base.Update();
		Scaling();
		
	}
	
	void Scaling(){
		
		mousePos = Input.mousePosition.y;
		
		if( dragging ){

			float dist = mousePos - oldMousePos;

			if( asset ){
				asset.ScaleRelatively( dist / 100 );
			}
		}
	
		oldMousePos = mousePos;
	}
}
