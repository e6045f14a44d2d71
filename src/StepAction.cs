/*
 * A step that keeps only its talk text and position, then calls SetupCondition like the other step
 * types.
 */
using UnityEngine;

public class StepAction : Step {

    private string action;

    public StepAction(Game game, X_Blueprint blueprint) : base(game, blueprint) {}

    public override void Initialization(string talk, Vector3 position, string action) {
        this.talk = talk;
        this.position = position;
        SetupCondition();
    }
}
