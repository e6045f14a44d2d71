/*
 * Extends single-ghost placement to several ghosts, one per entry of multipleAssets, each created
 * at the same index of multipleAssetPositions with no rotation. Every ghost's enter and exit
 * triggers go to the same two handlers, which tell ghosts apart by parameters[0]. Each ghost's
 * rightAssetPlaced records its matching asset. StartStep waits for settling on ghosts already
 * filled and shows the rest. The uncompletable flag keeps a completed step completed when assets
 * are later removed.
 */
using UnityEngine;

public class StepMultipleAssets : Step {
    
    private string[] multipleAssets;
    private Vector3[] multipleAssetPositions;

    public AssetGhost[] multipleAssetGhosts;

    private bool uncompletable;

    public StepMultipleAssets(Game game, X_Blueprint blueprint) : base(game, blueprint) {}

    public override void Initialization(string talk, Vector3 position, string[] multipleAssets, Vector3[] multipleAssetPositions, bool uncompletable) {
        this.talk = talk;
        this.position = position;
        this.multipleAssets = multipleAssets;
        this.multipleAssetPositions = multipleAssetPositions;
        this.uncompletable = uncompletable;
        // multipleAssetPositions must be at least as long as multipleAssets, or SetupCondition
        // throws IndexOutOfRangeException.
        this.multipleAssetGhosts = new AssetGhost[multipleAssets.Length];
        SetupCondition();
    }

    public override void SetupCondition() {
        for (int i=0; i<multipleAssets.Length; i++) {
            AssetGhost assetGhost = this.blueprint.CreateGhost(multipleAssets[i], multipleAssetPositions[i], Quaternion.identity, this);
            this.multipleAssetGhosts[i] = assetGhost;
            ActionHook ahAssetGhost = new ActionHook("checkIfItemEnterGhost", AssetEnterGhost);
            assetGhost.onTriggerEnterHooks.Add(ahAssetGhost);
            ActionHook ahAssetGhostExit = new ActionHook("checkIfItemExitGhost", AssetExitGhost);
            assetGhost.onTriggerExitHooks.Add(ahAssetGhostExit);
        }
    }

    public override void StartStep() {
        this.blueprint.AmbassadorGiveInstruction(this, position);
        foreach (AssetGhost assetGhost in multipleAssetGhosts) {
            if (assetGhost.rightAssetPlaced) {
                this.blueprint.WaitForAssetSettledMultiple(this, assetGhost);
            } else {
                assetGhost.DisplayHide(true);
            }
	   }
    }

    public void AssetEnterGhost(object[] data = null, object[] parameters = null) {
        // parameters[0] is the ghost that fired and parameters[2] the entering asset, so one
        // handler serves all ghosts.
        AssetGhost assetGhost = (AssetGhost)parameters[0];
        if (assetGhost.rightAssetPlaced != null) {
            return;
        }
        X_Asset asset = (X_Asset)parameters[2];
        if (assetGhost.slug == asset.slug) {
            assetGhost.DisplayHide(false);
            assetGhost.rightAssetPlaced = asset;
            if (this.blueprint.currentStep == this && this.blueprint.IsBlueprintRunning()) {
                blueprint.WaitForAssetSettledMultiple(this, assetGhost);
            }
        }
    }

    public void AssetExitGhost(object[] data = null, object[] parameters = null) {
        AssetGhost assetGhost = (AssetGhost)parameters[0];
        if (assetGhost.rightAssetPlaced == null) {
            return;
        }
        X_Asset asset = (X_Asset)parameters[2];
        if (asset == assetGhost.rightAssetPlaced) {
            assetGhost.rightAssetPlaced = null;
            if (this.blueprint.currentStep == this && this.blueprint.IsBlueprintRunning()) {
                assetGhost.DisplayHide(true);
            }
            bool allGhostsFilled = true;
            // Called with no ghost argument on every tracked exit, whether or not this step is
            // current.
            blueprint.StopWaitingForAssetSettledMultiple();
            // allGhostsFilled ends false as soon as any ghost lacks its item; the ghost just
            // cleared counts when it belongs to this step.
            foreach (AssetGhost assetGhostCheck in multipleAssetGhosts) {
                if (assetGhostCheck.rightAssetPlaced == null) {
                    allGhostsFilled = false;
                }
            }
            // Example: three ghosts are filled and completed is true. Lifting one asset out nulls
            // its ghost, so allGhostsFilled is false. With uncompletable false the step becomes
            // incomplete and FindNextStep(1) runs, even when this step is current; with
            // uncompletable true, completed stays true.
            if (!allGhostsFilled && this.completed == true && !uncompletable) {
                this.completed = false;
                if (this.blueprint.IsBlueprintRunning()) {
                    this.blueprint.FindNextStep(1);
                }
            }
        }
    }

    public override void Reset()
    {
        // Hides every ghost of the step.
        foreach (AssetGhost assetGhost in multipleAssetGhosts) {
            assetGhost.DisplayHide(false);
        }
    }
}
