/*
 * Bridges a TouchScript ScreenTransformGesture to the camera and asset touch controllers. Each
 * gesture update copies its move, scale and rotation deltas into both, but only during the editor
 * and play sub-states.
 */
using System;
using UnityEngine;
using TouchScript.Gestures;

public class TalnovoTouchController : MonoBehaviour
{
    private Game game;

    public AssetTouchController assetTouchController;
    public CameraTouchController cameraTouchController;





    public ScreenTransformGesture ManipulationGesture;

    [HideInInspector]
    public Vector3 betweenFingersPosition = Vector3.zero;




    public void Initialization(Game game)
    {
        this.game = game;

        this.cameraTouchController.Initialization(game);
        this.assetTouchController.Initialization(game);
    }


    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled component receives no gesture
        // events.
        ManipulationGesture.Transformed += manipulationTransformedHandler;
    }

    private void OnDisable()
    {
        ManipulationGesture.Transformed -= manipulationTransformedHandler;
    }

    private void manipulationTransformedHandler(object sender, EventArgs e)
    {

        // Other GUI sub-states leave the controllers' previous values untouched.
        if( game.gui.guiSubState != GuiSubState.editorActive && game.gui.guiSubState != GuiSubState.editorPlay && game.gui.guiSubState != GuiSubState.playPlay)
        {
            return;
        }


        cameraTouchController.moveValue = ManipulationGesture.DeltaPosition;
        // DeltaScale is a factor where 1 means no change, so 1.05 becomes a zoom value of 0.05.
        cameraTouchController.zoomValue = ManipulationGesture.DeltaScale - 1;
        cameraTouchController.rotateValue = ManipulationGesture.DeltaRotation;


        assetTouchController.scaleValue = ManipulationGesture.DeltaScale - 1;
        assetTouchController.rotateValue = ManipulationGesture.DeltaRotation;
    }
}
