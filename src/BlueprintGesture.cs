/*
 * Shows an on-screen hint image that fades in, glides from a start target to a target, and fades
 * out, repeating until stopped. StartGesture and StopGesture toggle a flag together with the
 * looping coroutine, so repeated calls have no extra effect; RemoveGesture destroys the object.
 * Targets that carry an X_Asset or AssetGhost component are projected from world to screen space
 * every frame, and other targets use their positions as they are.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BlueprintGesture : MonoBehaviour {
	private Game game;
	public enum GestureType {
		Drag,
		Rotate,
		Zoom
	}
	public GestureType gestureType;
	[HideInInspector]
	public Step step;
	
	public RectTransform rectTransform;
	[HideInInspector]
	public Vector2 initialPosition;
	
	public Image image;

	Transform startTarget;
	Transform target;
	bool showGesture = false;
	
	// Use this for initialization
	public BlueprintGesture Initialization(Game game) {
		// Starts hidden, and only StartGesture activates it; the game argument is not stored.
		gameObject.SetActive(false);
		return(this);
	}
	
	public BlueprintGesture StartGesture(Transform target, Transform startTarget) {
		if (!showGesture) {
			showGesture = true;
			this.target = target;
			this.startTarget = startTarget;
			
			gameObject.SetActive(true);
			// The coroutine is started by name so that StopCoroutine with the same string can end
			// it; Drag is passed whatever the gestureType field holds.
			StartCoroutine("GestureRoutine", GestureType.Drag);
		}
		return(this);
	}
	
	public BlueprintGesture StopGesture() {
		if (showGesture) {
			showGesture = false;
			
			StopCoroutine("GestureRoutine");
			gameObject.SetActive(false);
		}
		return(this);
	}
	
	public void RemoveGesture() {
		Debug.Log("[Gesture] Remove!"+gameObject.GetInstanceID());
		Destroy(gameObject);
	}
	
	IEnumerator GestureRoutine(GestureType gestureType) {
		float fadeInTime = 0.5f;
		float gestureTime = 1.5f;
		
		float counter = 0f; //initialize, time elapsed still 0
		
		bool useStartTargetWorldPosition = false;
		// This is decided once per coroutine start, so components added or removed later are not
		// seen.
		if (startTarget.GetComponent<X_Asset>() || startTarget.GetComponent<AssetGhost>()) {
			useStartTargetWorldPosition = true;
		}
		
		
		bool useTargetWorldPosition = false;
		if (target.GetComponent<X_Asset>() || target.GetComponent<AssetGhost>()) {
			useTargetWorldPosition = true;
		}
		
		// Each pass is one cycle: a 0.5 s fade-in, up to 1.5 s of gliding, then a 0.5 s fade-out;
		// StopGesture ends it mid-cycle through StopCoroutine.
		while (showGesture) {
			counter = 0f; //initialize, time elapsed still 0
			if (useStartTargetWorldPosition) {
				transform.position = (Vector2)Camera.main.WorldToScreenPoint(startTarget.position);
			} else {
				transform.position = new Vector3(startTarget.position.x, startTarget.position.y);
			}
			
			Color gestureColor = Color.white;
			gestureColor.a = 0f; //set visibility 0
			image.color = gestureColor;
			while (counter < fadeInTime) {
				// Alpha rises linearly with elapsed time, for example 0.5 at 0.25 s.
				gestureColor.a = Mathf.Lerp(0f, 1f, (1f / fadeInTime) * counter);
				image.color = gestureColor;
				
				counter += Time.deltaTime;
				yield return null;
			}
			//alpha = 1
			
			switch(gestureType) {
			case GestureType.Drag:
				counter = 0f; //initialize, time elapsed still 0
				// Both endpoints are recomputed every frame, so the glide follows moving targets;
				// the loop stops early if the target is destroyed.
				while (counter < gestureTime && target!=null) {
					Vector2 startTargetPosition = Vector2.zero;
					if (useStartTargetWorldPosition) {
						startTargetPosition = (Vector2)Camera.main.WorldToScreenPoint(startTarget.position);
					} else {
						startTargetPosition = (Vector2)startTarget.position;
					}
					
					Vector2 targetPosition = Vector2.zero;
					if (useTargetWorldPosition) {
						targetPosition = (Vector2)Camera.main.WorldToScreenPoint(target.position);
					} else {
						targetPosition = (Vector2)target.position;
					}
					
					// Sinerp receives the elapsed fraction of gestureTime, which goes from 0 at
					// the start to 1 at 1.5 s.
					float targetPositionX = Mathfx.Sinerp(startTargetPosition.x, targetPosition.x, (1f / gestureTime) * counter);
					float targetPositionY = Mathfx.Sinerp(startTargetPosition.y, targetPosition.y, (1f / gestureTime) * counter);
					transform.position = new Vector2(targetPositionX, targetPositionY);
					counter += Time.deltaTime;
					
					yield return null;
				}
				break;
			case GestureType.Rotate:
				break;
			case GestureType.Zoom:
				break;
			}
			
			counter = 0f;
			// Alpha is reset to full before fading out, so the fade-out starts from a known value.
			gestureColor.a = 1f;
			while (counter < fadeInTime) {
				gestureColor.a = Mathf.Lerp(1f, 0f, (1f / fadeInTime) * counter);
				image.color = gestureColor;
				
				counter += Time.deltaTime;
				yield return null;
			}
		} //end while show gesture
	}
	
}
