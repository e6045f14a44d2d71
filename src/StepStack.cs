/*
 * A step completed when a set number of assets with slug assetStack have been equipped onto one
 * specific asset. SetupCondition zeroes the counter, and StartStep calls the empty
 * GetSpecificAsset, which an override can use to pass the asset to StartStepSpecific for hooking
 * Stack to its onEquip list.
 */
using System.Collections.Generic;
using UnityEngine;

public class StepStack : Step {

    protected X_Asset assetSpecific;
    private string assetStack;
    private int amount;
    private int stackedAmount;

    public StepStack(Game game, X_Blueprint blueprint) : base(game, blueprint) {}

    public override void Initialization(string talk, Vector3 position, string assetStack,
            int amount) {
        this.talk = talk;
        this.position = position;
        this.assetStack = assetStack;
        this.amount = amount;
        SetupCondition();
    }

    public override void SetupCondition() {
        this.stackedAmount = 0;
    }

    public override void StartStep() {
        Debug.Log("Start Stacking Step...");
        this.blueprint.AmbassadorGiveInstruction(this, position);
        GetSpecificAsset();
    }

    public virtual void GetSpecificAsset() {}

    public void StartStepSpecific(X_Asset assetSpecific) {
        this.assetSpecific = assetSpecific;
        ActionHook ahStacked = new ActionHook("checkIfStacked", Stack);
        assetSpecific.onEquip.Add(ahStacked);
    }


    public void Stack(object[] data = null, object[] parameters = null) {
        X_Asset assetStacked = (X_Asset)parameters[1];
        if (assetStacked.slug == assetStack) {
            this.stackedAmount += 1;
            Debug.Log("good stacked: " + this.stackedAmount);
        }
        // The count never goes down and this check runs on every equip: with amount 3 the third
        // matching equip completes the step, and with amount 0 the first equip of any slug does.
        if (this.stackedAmount == this.amount && !this.completed) {
            this.completed = true;
            this.blueprint.FindNextStep();
        }
    }

    
}
