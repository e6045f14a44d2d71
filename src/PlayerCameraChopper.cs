/*
 * Follows a chopper from above and behind, using its full position including height, and adds
 * extra height and distance as its speed rises.
 */
using UnityEngine;

public class PlayerCameraChopper : TalnovoCamera
{

    public float cameraHeight = 10f;

    private Vector3 offset;

    private Vector3 assetPosition;
    private Vector3 oldAssetPosition;
    private Vector3 speedOffset;





    public X_Controls_Chopper controls { get; set; }

    private void LateUpdate()
    {
        if (!controls)
        {
            return;
        }


        this.Positioning();
    }


    /* CONTROLS */
    public void StartControls(X_Controls_Chopper controls)
    {
        this.controls = controls;
        this.game.controls.cameras.ChangeCamera("playerChopper");

        // POSITION
        this.offset = new Vector3(0f, cameraHeight * 0.8f, -cameraHeight);

        oldAssetPosition = controls.asset.transform.position;

        // Offset is (0, 0.8·cameraHeight, -cameraHeight), for example (0, 8, -10).
        transform.position = controls.asset.transform.position + this.offset;

        speedOffset = Vector3.zero;
    }

    private void Positioning()
    {

        assetPosition = controls.asset.transform.position;

        // Speed is 0 when deltaTime is zero, which avoids a division by zero while paused.
        float moveSpeed = Time.deltaTime > 0f ? Vector3.Distance(oldAssetPosition, assetPosition) / Time.deltaTime / 25f : 0f;

        speedOffset = Vector3.Lerp(speedOffset, new Vector3(0, moveSpeed * 15, -moveSpeed * 15), 1.5f * Time.deltaTime);


        // Eases toward asset plus offset plus speed offset; at 60 fps about 1.7% of the gap closes
        // each frame.
        transform.position = Vector3.Lerp(this.transform.position, assetPosition + this.offset + speedOffset, 1f * Time.deltaTime);
        oldAssetPosition = assetPosition;




    }
}
