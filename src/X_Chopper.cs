/*
 * Spins a chopper's rotor blades at engineSpeed. Callers raise and lower engineSpeed step by step,
 * and it is zeroed whenever the GUI leaves a play substate.
 */
using UnityEngine;

public class X_Chopper : X_VehicleAsset {

    public float engineAcceleration = 1.0f;
    public float engineMaxSpeed = 50.0f;

    public float engineSpeed { get; set; }

    public override void OnSubStateChange(GuiSubState substate)
    {
        base.OnSubStateChange(substate);

        if (game.gui.guiSubState != GuiSubState.playPlay && game.gui.guiSubState != GuiSubState.editorPlay)
        {
            EngineHardStop();
        }
    }

    public override void Update() 
    {
        base.Update();
        
        if (anatomyVehicle)
        {
            // engineSpeed is applied as degrees per frame, not scaled by deltaTime.
            foreach (Transform rotorBlade in anatomyVehicle.rotorBlades) {
                rotorBlade.Rotate(0f, engineSpeed, 0f);
            }
        }
    }

    /// <summary>
    /// Can overshoot by one step before clamping. With acceleration 1 and max 50, a call takes 49.5
    /// to 50.5, and the next call sets 50.
    /// </summary>
    public void EngineAccelerate()
    {
        if (engineSpeed < engineMaxSpeed)
        {
            engineSpeed += engineAcceleration;
        }
        else
        {
            engineSpeed = engineMaxSpeed;
        }
    }

    /// <summary>
    /// Slows by a fifth of the acceleration per call. A value that drops below zero is set to 0 on
    /// the next call.
    /// </summary>
    public void EngineSlow()
    {
        if (engineSpeed > 0)
        {
            engineSpeed -= (engineAcceleration/5);
        }
        else
        {
            engineSpeed = 0;
        }
    }

    private void EngineHardStop()
    {
        engineSpeed = 0;
    }
}
