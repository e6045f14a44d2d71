/*
 * A step in which the step itself adds an inventory asset, looked up by the assetByAmbassador
 * slug, at assetPosition and then waits for the speech bubble's OK. ClickOk, hooked in
 * SetupCondition and again in StartStep, completes the step. The created asset's onRemove hook
 * marks the step incomplete again. Both handlers then call the blueprint's FindNextStep.
 */
using UnityEngine;

public class StepAssetByAmbassador : Step {

    private string assetByAmbassador;
    private Vector3 assetPosition;
    private X_Asset createdAsset;

    public StepAssetByAmbassador(Game game, X_Blueprint blueprint) : base(game, blueprint) {}

    public override void Initialization(string talk, Vector3 position, string assetByAmbassador, Vector3 assetPosition) {
        this.talk = talk;
        this.position = position;
        this.assetByAmbassador = assetByAmbassador;
        this.assetPosition = assetPosition;
        SetupCondition();
    }

    public override void SetupCondition() {
        ActionHook ahVoice = new ActionHook("checkIfClickedOk", ClickOk);
        game.gui.GetGuiEditor().editorButtons.speechBubble.onClickOk.Add(ahVoice);
    }

    public override void StartStep() {
        Debug.Log("ASSET BY AMBASSADOR");
        this.blueprint.AmbassadorGiveInstruction(this, position);
        Debug.Log("ambassador placed " + assetByAmbassador);
        X_Asset asset = (X_Asset)game.gui.GetGuiEditor().editorButtons.inventory.GetInventoryItemBySlug(assetByAmbassador).item;
        game.gui.GetGuiEditor().editorButtons.speechBubble.StartPulsate();
        createdAsset = game.assets.AddAsset(asset, assetPosition, assetByAmbassador);
        RememberCreatedAsset(createdAsset);
        ActionHook ahVoice = new ActionHook("checkIfClickedOk", ClickOk);
        game.gui.GetGuiEditor().editorButtons.speechBubble.onClickOk.Add(ahVoice);
        ActionHook ahAssetWasRemoved = new ActionHook("checkIfClickedOk", CreatedAssetRemoved);
        createdAsset.onRemove.Add(ahAssetWasRemoved);
    }

    /// <summary>
    /// Empty hook called with the newly added asset; an override can keep a reference to it.
    /// </summary>
    public virtual void RememberCreatedAsset(X_Asset createdAsset) {}

    public void CreatedAssetRemoved(object[] data = null, object[] parameters = null) {
        // Removals while the blueprint is stopped leave completed unchanged.
        if (!this.blueprint.IsBlueprintRunning()) {
            return;
        }
        this.completed = false;
        this.blueprint.FindNextStep();
    }

    public void ClickOk(object[] data = null, object[] parameters = null) {
        // The speech bubble's onClickOk list is shared with other steps that hook ClickOk, so only
        // the current step reacts.
        if (this.blueprint.currentStep == this) {
            this.completed = true;
            this.blueprint.FindNextStep();
        }
    }
}
