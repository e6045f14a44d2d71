/*
 * A step completed by the speech bubble's OK button: ClickOk is hooked during initialization, and
 * StartStep gives the instruction and makes the bubble pulse.
 */
using UnityEngine;

public class StepText : Step {

    public StepText(Game game, X_Blueprint blueprint) : base(game, blueprint) {}

    public override void Initialization(string talk, Vector3 position) {
        this.talk = talk;
        this.position = position;
        SetupCondition();
    }

    public override void SetupCondition() {
        ActionHook ahVoice = new ActionHook("checkIfClickedOk", ClickOk);
        game.gui.GetGuiEditor().editorButtons.speechBubble.onClickOk.Add(ahVoice);
    }

    public override void StartStep() {
        this.blueprint.AmbassadorGiveInstruction(this, position);
        game.gui.GetGuiEditor().editorButtons.speechBubble.StartPulsate();
    }

    public void ClickOk(object[] data = null, object[] parameters = null) {
        // Every StepText adds its own hook to the shared bubble, so only the current step
        // responds.
        if (this.blueprint.currentStep == this) {
            this.completed = true;
            this.blueprint.FindNextStep();
        }
    }

    public override void Reset()
    {
        
    }
}
