/*
 * Main-menu panel listing the user's packs. LoadPanel creates one start button per pack from a
 * template, parents it under the holder and records it in sceneButtons, so the base UnloadPanel
 * can destroy it later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Packs : MainMenuPanel {
	public StartPackSceneButton packButtonTemplate;
	public RectTransform packButtonsHolder;

	// Methods
	public override void LoadPanel () {
		
		// The guard stops repeated loads without an unload in between from adding duplicate
		// buttons.
		if (!isLoaded) {
			foreach (Pack pack in game.user.packs) {
				// SceneButton instantiation
				StartPackSceneButton packSceneButton = Instantiate (packButtonTemplate) as StartPackSceneButton;
				packSceneButton.scrollRects = scrollRectsToDrag.ToArray ();

				packSceneButton.Initialization (game);

				// Pack data
				packSceneButton.label.text = pack.title;
				packSceneButton.pack = pack;

				// SceneButton parenting
				packSceneButton.transform.SetParent (packButtonsHolder.transform);
				// SetParent keeps the world transform by default, which can change the local
				// scale, so the scale is reset to 1.
				packSceneButton.transform.localScale = new Vector3 (1, 1, 1);
				// Each new button is placed first, so the buttons appear in reverse pack order:
				// packs A, B, C show as C, B, A.
				packSceneButton.transform.SetAsFirstSibling ();
				packSceneButton.aspectRatioController.UpdateSize();

				// This should all reside inside a decorator
				sceneButtons.Add (packSceneButton);
			}
		}

		base.LoadPanel ();
	}
}
