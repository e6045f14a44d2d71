/*
 * Base class for main-menu panels. Subclasses fill sceneButtons and then call LoadPanel, which
 * marks the panel loaded. UnloadPanel stops the loading indicator, destroys each recorded scene
 * button together with its sprite texture, and then frees unused assets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuPanel : Panel {
	protected Game game;
	public List<ScrollRect> scrollRectsToDrag = new List<ScrollRect>();
	public List<SceneButton> sceneButtons = new List<SceneButton>();
	protected bool isLoaded;
public LoadingHolder loadingHolder;
	public MainMenuPanelSwitch panelSwitch;

	public virtual void Initialization(Game game) {
		this.game = game;

		if (loadingHolder != null) {
			loadingHolder.Initialization(game);
		}
	}

	public virtual void UnloadPanel () {
		if (loadingHolder != null) {
			loadingHolder.StopLoading ();
		}

		
		if (isLoaded) {
			// The loop must iterate over a copy, because it writes null into sceneButtons, and
			// changing a List while enumerating it directly throws InvalidOperationException.
			foreach (SceneButton sceneButton in sceneButtons.ToArray ()) {
				if (sceneButton != null) {
					if (sceneButton.image != null && sceneButton.image.sprite != null) {
						Texture2D toUnload = sceneButton.image.sprite.texture;
						sceneButton.image.sprite = null;
						// Textures of these two button types are destroyed outright, while
						// textures of all other buttons are released with Resources.UnloadAsset.
						if (sceneButton is GameSceneButton || sceneButton is LoadSavegameButton) {
							Destroy (sceneButton.gameObject);
							Destroy (toUnload);
						} else {
							Destroy (sceneButton.gameObject);
							Resources.UnloadAsset (toUnload);
						}
						toUnload = null;
						// Dereference the button
						int i = sceneButtons.IndexOf (sceneButton);
						sceneButtons [i] = null;
						i = 0;
					} else {
						Destroy(sceneButton.gameObject);
					}
				}
			}
			// Clearing, asset unloading and garbage collection run only if the panel was loaded,
			// but isLoaded is reset either way.
			sceneButtons.Clear ();
			Resources.UnloadUnusedAssets ();
			System.GC.Collect ();
		}
		isLoaded = false;
	}

	public virtual void LoadPanel () {
		isLoaded = true;
	}
}
