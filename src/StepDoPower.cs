/*
 * A step completed when a power whose slug equals targetPower is done on one specific asset.
 * StartStep gives the instruction and calls GetSpecificAsset, which does nothing here; an override
 * can find the asset and pass it to StartStepSpecific, which hooks DoPower to that asset's
 * onDoPower list.
 */
using UnityEngine;

public class StepDoPower : Step {

    private string targetPower;
    protected X_Asset assetSpecific;

    public StepDoPower(Game game, X_Blueprint blueprint) : base(game, blueprint) {}

    public override void Initialization(string talk, Vector3 position, string targetPower) {
        this.targetPower = targetPower;
        this.talk = talk;
        this.position = position;
        SetupCondition();
    }

    public override void SetupCondition() {}

    public override void StartStep() {
        this.blueprint.AmbassadorGiveInstruction(this, position);
        GetSpecificAsset();
    }

    public virtual void GetSpecificAsset() {}

    public void StartStepSpecific(X_Asset assetSpecific) {
        Debug.Log("START DO POWER STEP");
        ActionHook ahDoPower = new ActionHook("checkIfDoPower", DoPower);
        assetSpecific.onDoPower.Add(ahDoPower);
    }

    public void DoPower(object[] data = null, object[] parameters = null) {
        // parameters[0] is read as the X_Power that was used; any other slug leaves the step
        // untouched.
        X_Power power = (X_Power)parameters[0];
        if (power.slug == this.targetPower) {
            this.completed = true;
            this.blueprint.FindNextStep();
        }
    }

    public override void Reset()
    {
        
    }
}
