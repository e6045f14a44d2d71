/*
 * Settings panel whose Initialization sets up only the cache-clearing button and does not call the
 * base Initialization.
 */
using UnityEngine;

public class MainMenuSettings : MainMenuPanel {
	public ClearAssetBundleCacheButton clearAssetBundleCacheButton;

	public override void Initialization(Game game) {
		clearAssetBundleCacheButton.Initialization (game);
	}
}
