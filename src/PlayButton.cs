using UnityEngine;

public class PlayButton : NewUIButton {
	[HideInInspector]
	public Game game;

	[HideInInspector]
	protected override void Awake () {
		// Prohibit NewUIButton from setting onclick listeners.
	}
}
