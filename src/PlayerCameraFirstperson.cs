/*
 * Places the camera at the character's eyes on every frame.
 */
using UnityEngine;

public class PlayerCameraFirstperson : TalnovoCamera
{




    private Vector3 offset;

    private Vector3 assetPosition;
    private Vector3 oldAssetPosition;
    private Vector3 speedOffset;

   
    public X_Controls_CharacterController controls { get; set; }

    void LateUpdate()
    {
        if (!controls)
        {
            return;
        }

        // Each link from controls to eyes is checked, since Positioning dereferences all of them.
        if(controls.asset == null)
        {
            return;
        }
        if (controls.asset.anatomy == null)
        {
            return;
        }
        if (controls.asset.anatomy.eyes == null)
        {
            return;
        }

        
        this.Positioning();
    }


    /* CONTROLS */
    public void StartControls( X_Controls_CharacterController controls, float distance = 10f )
    {
        this.controls = controls;
        // Only records controls and switches the active camera; placement happens in LateUpdate.
        this.game.controls.cameras.ChangeCamera( "playerFirstperson" );

    }
    private void Positioning()
    {
        transform.position = controls.asset.anatomy.eyes.position;
        // Copies the eyes' rotation turned 180 degrees about Y, so the camera looks opposite to
        // the forward axis of the eyes transform.
        transform.rotation = controls.asset.anatomy.eyes.rotation * Quaternion.Euler(new Vector3(0, 180 , 0)); 
    }
}
