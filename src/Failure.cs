/*
 * Failure screen whose cancel button calls the editor undo button's Undo, returns to the active
 * editor sub-state and logs a Google Analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class Failure : GameStatus
{

	#region Initializaiton

	public override void Initialization(Game game)
    {
		base.Initialization(game);

		cancelButton.button.onClick.AddListener(delegate {
			game.gui.GetGuiEditor().editorButtons.handlerButtons.undoButton.Undo();

			game.gui.ChangeSubState(GuiSubState.editorActive);

            // The event has category "Failure", the runtime platform name as its label and value
            // 1.
            EventHitBuilder eventHitBuilder = new EventHitBuilder().
                SetEventCategory("Failure").
                SetEventAction("Failure Button Tapped").
                SetEventLabel(Application.platform.ToString()).
                SetEventValue(1);

            game.googleAnalytics.LogEvent(eventHitBuilder);

            Debug.Log("[Google Analytics] Failure Game event sent.");
        });
    }
	
	#endregion
}
