/*
 * Adds a click listener in Awake that deletes every PlayerPrefs key, logs out of Facebook and sets
 * the current user to null.
 */
using UnityEngine;
using Facebook.Unity;

public class LogoutButton : TalnovoButton {
	protected override void Awake () {
		base.Awake ();
		button.onClick.AddListener(delegate {
			PlayerPrefs.DeleteAll();
			FB.LogOut();
			Debug.Log("[User Controller] Log out user.");

			game.SetCurrentUser(null);
		});
	}
}
