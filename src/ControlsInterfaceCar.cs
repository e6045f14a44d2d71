/*
 * Drives every player-controllable, non-AI car listed in the sibling RCC_MobileButtons component
 * from the game's keyboard bindings while mouse input is active; Initialization must run first so
 * the button component is found.
 */
using UnityEngine;

public class ControlsInterfaceCar : ControlsInterface {
    RCC_MobileButtons buttons;

    public override void Initialization (Game game)
    {
        base.Initialization (game);
        buttons = gameObject.GetComponent<RCC_MobileButtons> ();
    }

    public override void InputsMouse(){
        base.InputsMouse ();

        float getInputLeft = Core.GetInputAsFloat (game.controls.gameplayControls.buttonLeft);
        // Steering is right minus left: left held at 1 and right at 0 gives -1, and both held
        // gives 0.
        float getInputRight = Core.GetInputAsFloat (game.controls.gameplayControls.buttonRight);

        for (int i = 0; i < buttons.carControllers.Length; i++) {

            if(buttons.carControllers[i] == null)
                continue;

            if ((buttons.carControllers[i]).canControl && !(buttons.carControllers[i]).AIController) {
                (buttons.carControllers[i]).gasInput = Core.GetInputAsFloat (game.controls.gameplayControls.buttonUp);
                (buttons.carControllers[i]).brakeInput = Core.GetInputAsFloat (game.controls.gameplayControls.buttonDown);
                (buttons.carControllers[i]).steerInput = -getInputLeft + getInputRight;
            }
        }
    }
}
