/*
 * On click, shows the invite-a-friend scene and its panel at full alpha and passes it the post id
 * from the single-game panel.
 */
using UnityEngine;

public class QuickChallenge : TalnovoButton
{
    public override void OnClick()
    {
        base.OnClick();
        game.gui.guiScenes.inviteAFriend.SetAlpha(1);
        game.gui.guiScenes.inviteAFriend.Show();
        game.gui.guiScenes.inviteAFriend.inviteAFriendPanel.SetAlpha(1);
        game.gui.guiScenes.inviteAFriend.inviteAFriendPanel.Show();
        game.gui.guiScenes.inviteAFriend.SetScene(game.gui.guiScenes.singleGamePanel.GetPostId());
    }
}
