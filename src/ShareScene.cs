/*
 * SharedScene is a serializable record of a shared scene's title, data and post id. ShareScene is
 * the share panel. Initialization picks the upload address and switches to a stage address in
 * debug builds. DefaultUploadCallback shows the confirmation panel, then a second later the
 * tell-your-friends panel for the uploaded scene. ResetState returns the editor to its active
 * sub-state and hides both panels after clearing cached data.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class SharedScene
{
    public string title;
    public string sceneData;
    /// <summary>
    /// The -1 is only the field default, because the constructor always assigns it.
    /// </summary>
    public int scenePostId = -1;

    public SharedScene(int scenePostId, string title, string sceneData) {
        this.scenePostId = scenePostId;
        this.title = title;
        this.sceneData = sceneData;
    }
}

public class ShareScene : Panel
{
    private Game game;

    public Image screenshot;
    public PostFormInputField sceneTitleInputField;
    public PostFormInputField sceneDescriptionInputField;
    public TalnovoButton submitButton;
    public Text submitButtonLabel;
    private string defaultSubmitButtonLabelText;

    private string url;
    private string basepackSlug = string.Empty;

    private byte[] screenshotBytes;
    private string sceneData;

    public ConfirmationPanel confirmationPanel;
    public TellYourFriendsPanel tellYourFriendsPanel;

    public SelectInputFieldButton titleFieldButton;
    public SelectInputFieldButton descriptionFieldButton;

    public delegate void AdditionalUploadCallback(int sharedScenePostId);
    public AdditionalUploadCallback additionalUploadCallback;

    public void Initialization(Game game)
    {
        this.game = game;

        url = "https://share.example/api/share-scene/";

        if (Debug.isDebugBuild)
        {
            url = "http://stage.share.example/api/share-scene/";
        }
    }

    public void DefaultUploadCallback(RemoteScene sharedScene) {
        game.StartCoroutine(DefaultCallbackRoutine(sharedScene));
    }

    IEnumerator DefaultCallbackRoutine(RemoteScene sharedScene) {
        confirmationPanel.FadeIn();

        // The one-second delay lets the confirmation show before the friends panel appears.
        yield return new WaitForSeconds(1);

        tellYourFriendsPanel.SetupButtons(sharedScene);
        tellYourFriendsPanel.FadeIn();
    }

    public void ResetState() {
        game.gui.ChangeSubState(GuiSubState.editorActive);
        game.gui.GetGuiEditor().editorButtons.FadeIn();
        tellYourFriendsPanel.FadeOut(0f);
        // Reset clears the scene data and screenshot bytes and returns this, so the same chain
        // hides the panel instantly.
        Reset().FadeOut(0f);
    }

    public ShareScene Reset() {
        sceneData = null;
        screenshotBytes = null;
        return this;
    }

	public void PressedResume(){
		game.gui.GetGuiEditor().DisplayEditor ();
	}
}
