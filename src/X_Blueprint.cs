/*
 * Runs a guided sequence of Step objects, each presented by an ambassador character through the
 * editor's speech bubble. When loading from a pack, Initialization creates the ambassador at once.
 * Otherwise it restores the done flag and per-step flags from a save game or snapshot, then finds
 * the ambassador by id after assets finish loading. CalculateNextStep starts the first open step,
 * and CreateGhost adds ghosts that show where assets belong. Settle coroutines mark steps
 * completed once dragging stops. Reaching the last step ends the blueprint: ghosts are destroyed
 * and every snapshot is rewritten without it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class X_Blueprint : X_Item
{
    [HideInInspector]
    public Step startingStep;
    [HideInInspector]
    public Step currentStep;
    [HideInInspector]
    public List<AssetGhost> assetGhosts = new List<AssetGhost>();
    /// <summary>
    /// Order matters: CalculateNextStep walks this array from index 0, and saved completed flags
    /// are mapped onto it by index.
    /// </summary>
    public Step[] steps = new Step[0];
    public string ambassadorSlug;
    public int ambassadorId;
    public X_Ambassador ambassador { get; set; }
    public Color ghostColor = Color.white;
    bool blueprintRunning;
    /// <summary>
    /// Once true, only StepText steps can still start, ghosts ignore triggers, and EndBlueprint
    /// skips the rewards and the save rewrite.
    /// </summary>
    bool blueprintDone;
    public bool offerBlueprintSkipping { get; set; }
    GameObject blueprintRunningObject;
    public bool removeAmbassadorOnPlay;

    public override void Initialization(Game game, int id = -1)
    {
        base.Initialization(game, id);

        // A save game that turned the blueprint off removes it immediately, and no further setup
        // runs.
        if (game.saveGameController.currentLoadingSaveGame != null && game.saveGameController.currentLoadingSaveGame.useBlueprint == false) {
            Remove();
            return;
        }

        offerBlueprintSkipping = false;
        blueprintRunning = true;
        blueprintDone = false;
        blueprintRunningObject = new GameObject("blueprintRunning");
        blueprintRunningObject.transform.position = transform.position;
        blueprintRunningObject.transform.SetParent(transform);
        transform.localScale = Vector3.one;
        // Clears any OK handlers left on the speech bubble before the steps are built.
        game.gui.GetGuiEditor().editorButtons.speechBubble.onClickOk.Clear();

        InitializeSteps();

        // A pack load creates a new ambassador now. A save load restores state and defers finding
        // the ambassador until assets are loaded.
        if (game.sceneController.isLoadingFromPack) {
            SetupAmbassador();

            CalculateNextStep();
        } else {
            SaveGame loadingSnapshot = null;
            if (game.saveGameController.currentLoadingSaveGame != null) {
                loadingSnapshot = game.saveGameController.currentLoadingSaveGame;
            } else {
                loadingSnapshot = game.saveGameController.currentLoadingSnapshot;
            }

            ambassadorId = loadingSnapshot.ambassadorId;

            blueprintDone = loadingSnapshot.blueprintDone;
            // The saved array must not be longer than steps, since each of its positions is used
            // to index steps.
            for (int i = 0; i < loadingSnapshot.blueprintStepsCompleted.Length; i++) {
                steps[i].completed = loadingSnapshot.blueprintStepsCompleted[i];
            }

            StartCoroutine("GetAmbassadorAfterLoadedAll");
        }
    }

    public bool IsBlueprintRunning()
    {
        return blueprintRunning;
    }

    public bool IsBlueprintDone()
    {
        return blueprintDone;
    }

    public override void Recycle()
    {

    }

    /// <summary>
    /// Polls each frame until isLoadingAssets is false, then looks up the ambassador by
    /// ambassadorId. If none is found, no step is calculated.
    /// </summary>
    IEnumerator GetAmbassadorAfterLoadedAll()
    {
        while (game.sceneController.isLoadingAssets) {
            yield return null;
        }

        ambassador = GetAmbassador();

        if (ambassador) {
            CalculateNextStep();
        }
    }

    public virtual void InitializeSteps()
    {
    }

    /// <summary>
    /// With an ambassador, shows the current step's talk, allowing OK input only for StepText and
    /// StepAssetByAmbassador steps; currentStep must already be set. Without an ambassador, it
    /// resumes the blueprint, which creates one. In both cases the camera then moves to the step.
    /// </summary>
    public void CallHelp(bool zoomTo = true)
    {
        if (ambassador) {
            bool input = false;

            if (currentStep is StepText || currentStep is StepAssetByAmbassador) {
                input = true;
            }
            AmbassadorGiveInstruction(currentStep, currentStep.position);
            game.gui.GetGuiEditor().editorButtons.speechBubble.Display(currentStep.talk, input, ambassador.transform);
        } else {
            ResumeBlueprint();
        }
 
		ZoomToAmbassador(zoomTo);
    }

    public virtual Vector3 AmbassadorStartPosition()
    {
        return Vector3.zero;
    }

    void ZoomToAmbassador(bool zoomTo)
    {
        if (!ambassador) { return; }

        // zoomTo true uses the standard zoom. False keeps the current zoom and only pans to the
        // step position.
        Vector3 zoom = game.controls.cameras.editorCamera.standardZoom;
        if (!zoomTo) {
            zoom = game.controls.cameras.editorCamera.currentZoom();
        }
        game.controls.cameras.editorCamera.SmoothGoTo(currentStep.position, Quaternion.identity, zoom);
    }

    /// <summary>
    /// Reuses an X_Ambassador already on the asset with ambassadorId, or adds and initializes one.
    /// Returns null when no asset has that id.
    /// </summary>
    X_Ambassador GetAmbassador()
    {
        X_Asset loadedAmbassador = game.assets.GetAssetById(ambassadorId);
        if (loadedAmbassador) {
            if (loadedAmbassador.gameObject.GetComponent<X_Ambassador>()) {
                return loadedAmbassador.gameObject.GetComponent<X_Ambassador>();
            } else {
                X_Ambassador ambassadorScript = loadedAmbassador.gameObject.AddComponent<X_Ambassador>();
                ambassadorScript.Initialziation(this, game);
                return ambassadorScript;
            }
        }

        return null;
    }

    /// <summary>
    /// Adds a fresh ambassador asset from the loaded bundle item at AmbassadorStartPosition with a
    /// new unique id. That id is stored in ambassadorId, which GetAmbassador uses to find the
    /// asset.
    /// </summary>
    X_Ambassador SetupAmbassador()
    {
        if (game.assets.talnovoAssetBundles.GetLoadedItemBySlug(ambassadorSlug) == null) {
            print("No ambassador assigned. Put in an asset slug in the public ambassador variable of the blueprint");
            return null;
        }

        X_Asset loadedAmbassador = game.assets.AddAsset((X_Asset)game.assets.talnovoAssetBundles.GetLoadedItemBySlug(ambassadorSlug), AmbassadorStartPosition(), ambassadorSlug, Core.CreateUniqueInt(), true);
        ambassadorId = loadedAmbassador.id;
        ambassador = loadedAmbassador.gameObject.AddComponent<X_Ambassador>();
        ambassador.Initialziation(this, game);

        return ambassador;
    }

    /// <summary>
    /// Returns null when the inventory has no item for slug. Otherwise it clones that item's
    /// object, converts the clone into an AssetGhost, tracks it in assetGhosts and parents it under
    /// blueprintRunningObject.
    /// </summary>
    public AssetGhost CreateGhost(string slug, Vector3 position, Quaternion rotation, Step step)
    {
        if (game.gui.GetGuiEditor().editorButtons.inventory.GetInventoryItemBySlug(slug) == null) {
            return null;
        }

        GameObject loadedGhost = game.gui.GetGuiEditor().editorButtons.inventory.GetInventoryItemBySlug(slug).item.gameObject;
        GameObject newGhostObject = Instantiate(loadedGhost, position, rotation);
        newGhostObject.name = slug + "_ghost";
        AssetGhost newGhost = newGhostObject.AddComponent<AssetGhost>();
        newGhost.Initialization(game, step, this);
        newGhost.slug = slug;
        assetGhosts.Add(newGhost);
        newGhostObject.transform.parent = blueprintRunningObject.transform;

        return newGhost;
    }

    /// <summary>
    /// Detaches the blueprint from game.assets and drops the ghost list without destroying the
    /// ghost objects. The ambassador, if any, gets OnRemove.
    /// </summary>
    public void Remove()
    {
        game.assets.blueprintAsset = null;
        assetGhosts = new List<AssetGhost>();
        if (ambassador) {
            ambassador.OnRemove();
        }
    }

    public override void OnSubStateChange(GuiSubState subState)
    {
        // Entering either play state deactivates all ghosts. If removeAmbassadorOnPlay is set, the
        // ambassador asset is also removed one frame later. If that flag is set, returning to
        // editorActive calls help one frame later.
        if (subState == GuiSubState.editorPlay || subState == GuiSubState.playPlay) {
            foreach (AssetGhost assetGhost in assetGhosts)
				assetGhost.gameObject.SetActive(false);
            if (removeAmbassadorOnPlay && ambassador) {
                StartCoroutine(DisableAmbassadorOnPlay());
            }
		}

        if (subState == GuiSubState.editorActive && removeAmbassadorOnPlay) {
            StartCoroutine(EnableAmbassadorAfterPlay());
        }
    }

    IEnumerator DisableAmbassadorOnPlay()
    {
        yield return 0;

        if (ambassador.asset) {
            game.assets.RemoveAsset(ambassador.asset);
        }
    }

    IEnumerator EnableAmbassadorAfterPlay()
    {
        yield return 0;
        CallHelp(false);
    }

    public void StopWaitingForAssetSettled()
    {
        // Name-based StopCoroutine matches the name-based start, so this cancels every pending
        // wait started by WaitForAssetSettled.
        StopCoroutine("WaitForAssetSettledRoutine");
    }

    public void StopWaitingForAssetSettledMultiple()
    {
        StopCoroutine("WaitForAssetSettledMultipleRoutine");
    }

    public void WaitForAssetSettled(StepAsset step)
    {
        StartCoroutine("WaitForAssetSettledRoutine", step);
    }

     public void WaitForAssetSettledMultiple(StepMultipleAssets step, AssetGhost assetGhost)
    {
        // Name-based StartCoroutine passes a single argument, so the step and ghost are packed
        // into one object array.
        object[] parameters = new object[] { step, assetGhost };
        StartCoroutine("WaitForAssetSettledMultipleRoutine", parameters);
    }

    /// <summary>
    /// Waits until nothing is being dragged, then marks the step completed and snaps its ghost's
    /// asset into place. It advances only if the step is still current.
    /// </summary>
    public IEnumerator WaitForAssetSettledRoutine(StepAsset step)
    {
        while (game.controls.selectAndDrag.draggedAsset != null)
        {
            yield return 0;
        }

        step.completed = true;
        step.assetGhost.SnapRightAssetPlaced();

        if (currentStep == step)
        {
            FindNextStep(0f);
        }
    }

    public IEnumerator WaitForAssetSettledMultipleRoutine(object[] parameters)
    {
        StepMultipleAssets step = (StepMultipleAssets)parameters[0];
        AssetGhost assetGhost = (AssetGhost)parameters[1];

        while (game.controls.selectAndDrag.draggedAsset != null)
        {
            yield return 0;
        }

        assetGhost.SnapRightAssetPlaced();

        // The step completes only when every ghost in it has a right asset recorded. With three
        // ghosts and two filled, it stays open.
        bool rightAssetsPlacedOnAllGhosts = true;
        foreach (AssetGhost ghost in step.multipleAssetGhosts)
        {
            if (ghost.rightAssetPlaced == null)
                rightAssetsPlacedOnAllGhosts = false;
        }

        if (rightAssetsPlacedOnAllGhosts)
        {
            step.completed = true;
            if (currentStep == step)
            {
                FindNextStep(0f);
            }
        }
    }

    public virtual Step GetStep()
    {
        return currentStep;
    }

    public void FindNextStep(float delay = 0f)
    {
        // Restarting cancels any pending delayed calculation, so rapid calls collapse into one.
        StopCoroutine("FindNextStepDelay");
        StartCoroutine("FindNextStepDelay", delay);
    }

    public IEnumerator FindNextStepDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        CalculateNextStep();
    }   

    /// <summary>
    /// Resets every step, then picks the first uncompleted one; once the blueprint is done, only
    /// StepText steps qualify. Flags [true,false,false] choose index 1.
    /// </summary>
    public void CalculateNextStep()
    {
        if (ambassador == null) { return; }

        Step result = null;
        int index = -1;
        for (int i = 0; i < steps.Length; i++)
        {
            Step step = steps[i];
            step.Reset();
            if (result == null)
            {
                if (!step.completed)
                {
                    if (!blueprintDone || (blueprintDone && step is StepText))
                    {
                        result = step;
                        index = i;
                    }
                }
            }
        }

        if (index >= 0) {
            offerBlueprintSkipping = true;
            game.gui.GetGuiEditor().editorButtons.handlerButtons.SetSkipTutorial();
        }

        // Choosing the last index ends the blueprint first. With 4 steps, index 3 calls
        // EndBlueprint(true), which sets blueprintDone, so that step then starts only if it is a
        // StepText. With an empty steps array, index -1 also meets this test.
        if (index >= steps.Length - 1) {
            offerBlueprintSkipping = false;
            game.gui.GetGuiEditor().editorButtons.handlerButtons.SetSkipTutorial();
            EndBlueprint(true);
        }

        // With no step left, the ambassador is handed to the player and the blueprint is removed.
        if (result == null)
        {
            EndAmbassador();
        }
        else if (!blueprintDone || (blueprintDone && result is StepText))
        {
            StartStep(result);
        }
    }

    public virtual void StartStep(Step step)
    {
        currentStep = step;
        currentStep.StartStep();
				
		Analytics.CustomEvent ("StartBlueprintStep", new Dictionary<string, object> {
			{ "currentStep", currentStep.talk}
		});
        CallHelp(false);
        
        // Highlights the ambassador's body centre only for the first step, and clears the
        // highlight for any other step.
        if (currentStep == steps[0]) {
            game.gui.GetGuiEditor().editorButtons.buttonHighlight.StartHighlight(ambassador.asset.anatomy.bodyCenter, true);
        } else {
            game.gui.GetGuiEditor().editorButtons.buttonHighlight.StopHighlight();
        }
    }

    public void AmbassadorGiveInstruction(Step step, Vector3 position)
    {
        if (ambassador != null)
		    ambassador.GiveInstruction(step, position);
    }

    /// <summary>
    /// Hides the speech bubble, the ghosts and the skip offer but leaves step flags untouched, so a
    /// resume continues from the same step.
    /// </summary>
    public void PauseBlueprint()
    {
        blueprintRunning = false;
        game.gui.GetGuiEditor().editorButtons.speechBubble.Hide();
        game.gui.GetGuiEditor().editorButtons.handlerButtons.PauseBlueprint();

        foreach (AssetGhost assetGhost in assetGhosts)
        {
            assetGhost.DisplayHide(false);
        }

        offerBlueprintSkipping = false;
        game.gui.GetGuiEditor().editorButtons.handlerButtons.SetSkipTutorial();
    }

    public void ResumeBlueprint()
    {
        blueprintRunning = true;

        // Always adds a new ambassador asset through SetupAmbassador. If that fails, the blueprint
        // stays marked running but no step starts.
        ambassador = SetupAmbassador();
        if (ambassador == null) {
            return;
        }
        CalculateNextStep();
        game.gui.GetGuiEditor().editorButtons.handlerButtons.ResumeBlueprint();
    }

    public void EndBlueprint(bool openRewards)
    {
        PauseBlueprint();

        foreach (AssetGhost ghost in assetGhosts)
        {
            Destroy(ghost.gameObject);
        }

        assetGhosts = new List<AssetGhost>();

        // Rewards, the button update and the save rewrite happen only on the first call. Later
        // calls just pause and destroy the ghosts.
        if (!blueprintDone) {
            if (openRewards) {
                game.gui.OpenRewards();
            }            
            game.gui.GetGuiEditor().editorButtons.handlerButtons.EndBlueprint();
            blueprintDone = true;

            List<SaveGameSceneAsset> removeFromScene = new List<SaveGameSceneAsset>();
            // Every snapshot is set to no blueprint, marked done, and stripped of scene assets
            // whose inventory item is an X_Blueprint. Removals are collected first, because a list
            // cannot change while foreach iterates it.
            foreach (SaveGame saveGame in game.saveGameController.GetSnapshots()) {
                saveGame.useBlueprint = false;
                saveGame.blueprintDone = true;

                foreach (SaveGameSceneAsset asset in saveGame.assetsInScene) {
                    InventoryItem item = game.gui.GetGuiEditor().editorButtons.inventory.GetInventoryItemBySlug(asset.slug);
                    if (item != null) {
                        if (item.item is X_Blueprint) {
                            removeFromScene.Add(asset);
                        }
                    }
                }

                foreach (SaveGameSceneAsset assetInScene in removeFromScene) {
                    saveGame.assetsInScene.Remove(assetInScene);
                    if (Debug.isDebugBuild) {
                        Debug.Log(assetInScene.slug);
                    }
                }
                removeFromScene.Clear();
            }
        }
    }

    /// <summary>
    /// Requires an ambassador. It is selected and made playable before Remove calls its OnRemove.
    /// </summary>
    public void EndAmbassador()
    {
        game.controls.selectAndDrag.SelectAsset(ambassador.asset);
        ambassador.BecomePlayable();
        game.gui.GetGuiEditor().editorButtons.speechBubble.onClickOk.Clear();
        Remove();
    }
}
