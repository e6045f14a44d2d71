/*
 * A step that keeps its talk text, position and a target asset name, then calls SetupCondition
 * like the other steps.
 */
using UnityEngine;

public class AssetSelected : Step {

    private string targetAsset;

    public AssetSelected(Game game, X_Blueprint blueprint) : base(game, blueprint) {}

    public override void Initialization(string talk, Vector3 position, string targetAsset) {
        this.talk = talk;
        this.position = position;
        this.targetAsset = targetAsset;
        SetupCondition();
    }
}
