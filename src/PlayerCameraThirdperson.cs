/*
 * Orbits a character at a set distance and height. Swipes rotate the camera around it, and each
 * LateUpdate keeps the horizontal gap within a tolerance band while always looking at the
 * character.
 */
using UnityEngine;

public class PlayerCameraThirdperson : TalnovoCamera
{

    private float cameraLooseness = 0.5f;

    public float cameraHeight = 5f;
    public float cameraDistance = -5f;


    private Vector3 heightOffset;

    private Vector3 targetPosition;


    public X_Controls_CharacterController controls { get; set; }

    void LateUpdate()
    {
        if (!controls)
        {
            return;
        }


        this.Positioning();
    }


    /* CONTROLS */
    public void StartControls(X_Controls_CharacterController controls)
    {
        this.controls = controls;
        this.game.controls.cameras.ChangeCamera("playerThirdperson");

        

        // POSITION
        X_CharacterAsset asset = controls.asset.characterAsset;
        // The aim point sits at the character's height bounds above its position.
        heightOffset = new Vector3( 0f, asset.anatomy.GetHeightBounds() , 0f );

        Vector3 rotationSource = controls.asset.transform.position + heightOffset;

        // The start position is one unit along the asset's forward from the aim point; LateUpdate
        // then moves it out to the set distance.
        transform.position = rotationSource + asset.transform.forward;
    }

    public void NotifySwipe(float swipeX)
    {
        // apply new rotation based on the finger movement
        transform.Rotate(0, swipeX * game.controls.swipeSpeed, 0);

        // translate to asset position
        Vector3 assetPosition = controls.asset.transform.position + heightOffset;

        // translate to distance
        Vector3 distanceVector = cameraDistance * transform.forward;
        // Keeps only the horizontal part of the distance vector; cameraHeight replaces y as an
        // offset above the aim point.
        Vector3 distanceVectorYHeight = new Vector3( distanceVector.x, cameraHeight, distanceVector.z );

        transform.position = assetPosition + distanceVectorYHeight;

        // Stored so that Positioning holds this spot while the gap stays within the band.
        targetPosition = transform.position;
    }

    private void Positioning()
    {
        Vector3 assetPosition = controls.asset.transform.position + heightOffset;

        Vector3 difference = assetPosition - transform.position;
        difference.y = 0;

        // With cameraDistance -5 and looseness 0.5, a horizontal gap between 4.5 and 5.5 keeps the
        // last target.
        if (difference.magnitude < Mathf.Abs(cameraDistance) + cameraLooseness && difference.magnitude > Mathf.Abs(cameraDistance) - cameraLooseness)
        {
            // MAINTAIN POSITION
            // update towards last known target position
            transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * 5f);
            // always aim at asset
            transform.LookAt(assetPosition);
        }
        else
        {
            // REPOSITION
            // find new targetPosition that fits the wanted distance

            // translate to distance
            Vector3 distanceVector = cameraDistance * difference.normalized;
            // difference points from the camera to the character, so the negative distance places
            // the target 5 units out on the camera's side, at cameraHeight above the aim point.
            Vector3 distanceVectorYHeight = new Vector3( distanceVector.x, cameraHeight, distanceVector.z );

            targetPosition = assetPosition + distanceVectorYHeight;

            // update position towards those values
            transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * 5f);
            // always aim at asset
            transform.LookAt(assetPosition);
        }


    }
}
