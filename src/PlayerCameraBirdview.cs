/*
 * Follows a character from above and behind, rising and pulling further back the faster it moves.
 */
using UnityEngine;

public class PlayerCameraBirdview : TalnovoCamera {

    private Vector3 offset;

    private Vector3 assetPosition;
    private Vector3 oldAssetPosition;
    private Vector3 speedOffset;

    public float cameraHeight = 10f;





    public X_Controls_CharacterController controls { get; set; }

    /// <summary>
    /// Runs in LateUpdate so it follows positions set during the frame's Update calls.
    /// </summary>
    void LateUpdate()
    {
        if (!controls)
        {
            return;
        }


        this.Positioning();
    }


    /* CONTROLS */
    public void StartControls( X_Controls_CharacterController controls )
    {
        this.controls = controls;
        this.game.controls.cameras.ChangeCamera( "playerBirdview" );

        // POSITION
        this.offset = new Vector3( 0f,  cameraHeight * 0.8f, -cameraHeight );

        oldAssetPosition = controls.GetNoYPosition();

        // Starts at the fixed offset, (0, 8, -10) for cameraHeight 10.
        transform.position = controls.asset.transform.position + this.offset;

        speedOffset = Vector3.zero;
    }
    private void Positioning()
    {
        assetPosition = controls.GetNoYPosition();

        // Horizontal speed divided by 25: 5 units per second gives 0.2, so the speed offset eases
        // toward (0, 3, -3).
        float moveSpeed = Vector3.Distance(oldAssetPosition, assetPosition) / Time.deltaTime / 25f;

        speedOffset = Vector3.Lerp(speedOffset, new Vector3(0, moveSpeed * 15, -moveSpeed * 15), 1.5f * Time.deltaTime);


        // A lerp factor of deltaTime makes the camera trail its target rather than lock onto it.
        transform.position = Vector3.Lerp(this.transform.position, controls.GetGroundedPositionAddingMovementDirection() + this.offset + speedOffset, Time.deltaTime);
        oldAssetPosition = controls.GetNoYPosition();
    }
}
