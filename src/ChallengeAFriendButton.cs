/*
 * Shares the current scene and, once the upload reports its post id, opens the invite-a-friend
 * panel for that scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeAFriendButton : TalnovoButton
{
	public override void OnClick()
	{
		base.OnClick();
		// The callback is set before the share is triggered, so the upload can call it.
		game.gui.GetGuiEditor().shareScene.additionalUploadCallback = UploadCallback;
		game.gui.GetGuiEditor().editorButtons.handlerButtons.shareSceneButton.TriggerShare();
	}
	
	public void UploadCallback(int sharedScenePostId)
	{
		game.gui.guiScenes.inviteAFriend.Show();
		game.gui.guiScenes.inviteAFriend.inviteAFriendPanel.Show();
		game.gui.guiScenes.inviteAFriend.SetScene(sharedScenePostId);
	}
}
