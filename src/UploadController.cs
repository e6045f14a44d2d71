/*
 * Posts its input fields, keyed by each field's GameObject name, to a fixed endpoint and shows the
 * server's reply in the form message. Submit builds the fields and runs the request as a coroutine
 * on the Game object, stopping any earlier one. SubmitRoutine fades the loading overlay in before
 * the request and out after it. SubmitCallback shows the text and then deactivates this panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class UploadController : MonoBehaviour {
    public InputField[] formFields;
    public FormMessage formMessage;

    private IEnumerator submitRoutine;

    public NewUICanvasGroup loadingOverlay;

    public virtual void Submit() {
        formMessage.HideMessage();
        PostWebRequestFormField[] formValues = new PostWebRequestFormField[formFields.Length];
        for(int i = 0;i < formFields.Length;i++) {
            formValues[i] = new PostWebRequestFormField(formFields[i].gameObject.name, formFields[i].text);
        }
        TalnovoWebRequest webRequest = new TalnovoWebRequest(
            Game.game,
            formValues,
            "https://backend.example/api/login"
        );
        // Only the newest submission's routine goes on to reach SubmitCallback.
        if (submitRoutine != null) Game.game.StopCoroutine(submitRoutine);
        submitRoutine = SubmitRoutine(webRequest);
        Game.game.StartCoroutine(submitRoutine);
    }

    private IEnumerator SubmitRoutine(TalnovoWebRequest webRequest) {
        loadingOverlay.FadeIn();
        var requestRoutine = new ReturnDataCoroutine(Game.game, webRequest.PostRequestRoutine());
        yield return requestRoutine.coroutine;
        SubmitCallback(requestRoutine.result);
        loadingOverlay.FadeOut();
    }

    public virtual void SubmitCallback(object result) {
        // The cast throws if the result is a TalnovoError rather than text.
        formMessage.SetMessage((string)result);
        formMessage.ShowFormMessage();
        Debug.Log("Upload request finished.");
        gameObject.SetActive(false);
    }
}
