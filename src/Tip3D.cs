/*
 * Keeps a UI icon over a world transform by projecting the target through Camera.main on every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tip3D : MonoBehaviour {

    private Transform target;

    private void Update()
    {
        this.transform.position = this.GetScreenPosition();
    }

    private Vector3 GetScreenPosition()
    {
        // The result is in screen pixels, with z as the distance from the camera.
        Vector3 pos = Camera.main.WorldToScreenPoint(target.position);

        return pos;
    }

    public void SetUpTarget(Transform asset, Sprite sprite)
    {
        this.target = asset;
        GetComponentInChildren<Image>().sprite = sprite;
    }

    public void SwitchOnOff(bool onOff)
    {
        // Toggles the first child Image, if one exists.
        if(this.GetComponentInChildren<Image>())
        {
            this.GetComponentInChildren<Image>().enabled = onOff;
        }
    }
}
