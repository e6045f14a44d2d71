/*
 * Ties a step to one placement ghost that the blueprint creates at the given position and
 * rotation. SetupCondition builds the ghost and hooks its trigger enter and exit events to
 * AssetEnterGhost and AssetExitGhost. StartStep gives the instruction, then waits for settling if
 * a matching asset is already in the ghost, or shows the ghost otherwise. The ghost's
 * rightAssetPlaced is the state all three paths read and write.
 */
using UnityEngine;

public class StepAsset : Step {

    private string asset;
    private Vector3 assetPosition;
    private Vector3 assetRotation;

    public AssetGhost assetGhost;

    public StepAsset(Game game, X_Blueprint blueprint) : base(game, blueprint) {}

    public override void Initialization(string talk, Vector3 position, string asset, Vector3 assetPosition, Vector3 assetRotation) {
        this.talk = talk;
        this.position = position;
        this.asset = asset;
        this.assetRotation = assetRotation;
        this.assetPosition = assetPosition;
        SetupCondition();
    }

    public override void SetupCondition() {
        this.assetGhost = this.blueprint.CreateGhost(asset, assetPosition, Quaternion.Euler(assetRotation), this);
        ActionHook ahAssetGhost = new ActionHook("checkIfItemEnterGhost", AssetEnterGhost);
        this.assetGhost.onTriggerEnterHooks.Add(ahAssetGhost);
        ActionHook ahAssetGhostExit = new ActionHook("checkIfItemExitGhost", AssetExitGhost);
        this.assetGhost.onTriggerExitHooks.Add(ahAssetGhostExit);
    }

    public override void StartStep() {
        this.blueprint.AmbassadorGiveInstruction(this, position);
        // rightAssetPlaced is already set when the matching asset entered before this step became
        // current, so the ghost stays hidden and settling is awaited at once.
        if (this.assetGhost.rightAssetPlaced) {
            this.blueprint.WaitForAssetSettled(this);
        } else {
            this.assetGhost.DisplayHide(true);
        }
    }

    public void AssetEnterGhost(object[] data = null, object[] parameters = null) {
        // Once an asset is recorded, further entries are ignored until it leaves, so a second
        // matching copy never replaces it.
        if (this.assetGhost.rightAssetPlaced != null) {
            return;
        }
        X_Asset asset = (X_Asset)parameters[2];
        if (this.assetGhost.slug == asset.slug) {
            this.assetGhost.DisplayHide(false);
            this.assetGhost.rightAssetPlaced = asset;
            if (this.blueprint.currentStep == this && this.blueprint.IsBlueprintRunning()) {
                blueprint.WaitForAssetSettled(this);
            }
        }
    }

    public void AssetExitGhost(object[] data = null, object[] parameters = null) {
        if (this.assetGhost.rightAssetPlaced == null) {
            return;
        }
        X_Asset asset = (X_Asset)parameters[2];
        // Only the recorded asset leaving undoes the step; if another step is current,
        // FindNextStep(1) runs because this one is incomplete again, while the current step just
        // shows its ghost.
        if (asset == this.assetGhost.rightAssetPlaced) {
            this.completed = false;
            this.assetGhost.rightAssetPlaced = null;
            if (this.blueprint.IsBlueprintRunning()) {
                if (this.blueprint.currentStep == this) {
                    this.assetGhost.DisplayHide(true);
                }
                this.blueprint.StopWaitingForAssetSettled();
                if (this.blueprint.currentStep != this) {
                    this.blueprint.FindNextStep(1);
                }
            }
        }
    }

    public override void Reset()
    {
        this.assetGhost.DisplayHide(false);
    }
}
