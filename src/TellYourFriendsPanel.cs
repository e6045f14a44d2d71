/*
 * Wires the share panel's buttons for a given remote scene: messenger and WhatsApp deep links
 * carry its permalink, the link button opens the API redirect with the scene post id, and cancel
 * resets the share flow.
 */
using UnityEngine;
using UnityEngine.UI;

public class TellYourFriendsPanel : Panel {

    public ShareScene shareScene;
    public Button facebookButton;
    public Button whatsAppButton;
    public Button getLinkButton;
    public Button cancelButton;

    /// <summary>
    /// AddListener accumulates, so calling this again for another scene leaves the earlier handlers
    /// attached as well.
    /// </summary>
    public void SetupButtons(RemoteScene remoteScene){
        facebookButton.onClick.AddListener (delegate {
            Application.OpenURL("fb-messenger://share?link="+remoteScene.permalink);
        });

        whatsAppButton.onClick.AddListener (delegate {
            Application.OpenURL("whatsapp://send?text="+remoteScene.permalink);
        });

        getLinkButton.onClick.AddListener (delegate {
            Application.OpenURL(Core.CreateTalnovoUrl(Game.game, "redirect-deeplink", Core.TalnovoUrlTarget.API) + "?share_scene=" + remoteScene.scenePostId);
        });

        cancelButton.onClick.AddListener (delegate {
            shareScene.ResetState();
        });
    }
}
