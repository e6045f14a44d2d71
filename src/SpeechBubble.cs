/*
 * Screen-space bubble that follows a target Transform. Initialization caches the text, starting
 * scale and rotation, then shrinks the bubble to zero. Each frame, Update moves it toward the
 * target's screen point, eases the scale toward targetSize and applies the pulsing shake. Display
 * grows it to its starting scale, and Hide, also reached when the target is gone, shrinks it to
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SpeechBubble : MonoBehaviour {

	private Game game;
	private Text text;
    private Transform target;
    private Vector3 targetSize;
    private Vector3 startSize;
    private bool pulsating = false;
    private Quaternion startRotation;

    public Image nextArrow;

    public List<ActionHook> onClickOk = new List<ActionHook>();

    public bool visible { get; set; }

	public void Initialization(Game game)
	{
		this.game = game;
		text = GetComponentInChildren<Text> ();
		startSize = transform.localScale;
		startRotation = transform.rotation;
		targetSize = Vector3.zero;
		transform.localScale = Vector3.zero;
		gameObject.SetActive (true);
	}

	void Update(){
		SetPosition (true);
		SizeLerp ();
        Pulsate();
	}

	void SizeLerp(){
        // At 60 frames per second the factor is about 0.67, and Lerp clamps it at 1 on slow
        // frames.
        transform.localScale = Vector3.Lerp(transform.localScale, targetSize, 40f * Time.deltaTime);
	}

	void SetPosition(bool lerp){
		if (target != null) {
			Vector3 targetWorldPosition = target.transform.position;
            X_Asset asset = target.GetComponent<X_Asset>();
            if (asset)
            {                
                // Assets anchor at the top center of their bounds instead of their pivot.
                targetWorldPosition = asset.anatomy.GetUpperCenterBound(0f);
            }
			// Placed 20 pixels above the target's screen point.
			Vector3 newPosition = game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera> ().WorldToScreenPoint (targetWorldPosition) + new Vector3 (0, 20, 0);
			if (lerp) {
				transform.position = Vector3.Lerp (transform.position, newPosition, 15f * Time.deltaTime);
			} else {
				transform.position = newPosition;
			}
		} else {
			Hide ();
		}
	}

    public void Display(string text, bool showNextArrow, Transform target)
    {
        this.text.text = text;
        this.target = target;

        // Snaps instead of easing, so a new bubble doesn't slide in from its last spot.
        SetPosition(false);
        targetSize = startSize;

        visible = true;

        nextArrow.enabled = showNextArrow;
    }

    public void Hide()
    {
        target = null;
        targetSize = Vector3.zero;

        visible = false;
    }

    public void ClickOk()
    {
        StopPulsate();
        Core.TriggerHooks(onClickOk, new object[0]);             
        Hide();
    }

    void Pulsate()
    {
        if (!pulsating)
        {
            return;
        }
        // Shakes for the whole of every fifth second, such as from 10.0 to 10.99, and holds the
        // starting rotation otherwise.
        if ((int)Time.time % 5 == 0)
        {
            Shake();
        }
        else
        {
            transform.rotation = startRotation;
        }
    }

    public void StartPulsate()
    {
        pulsating = true;
    }

    public void StopPulsate()
    {
        transform.rotation = startRotation;
        pulsating = false;
    }

    public void Shake()
    {
        transform.Rotate(0, 0, Mathf.Sin(Time.time * 40f) * 2f);
    }
}
