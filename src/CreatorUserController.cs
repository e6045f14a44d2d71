/*
 * Base for form panels that post their inputs to apiEndpoint and pass the reply to subclasses.
 * Submit builds one field per InputField, keyed by the field's GameObject name, and appends any
 * extra fields set beforehand. It then runs the request as a coroutine on the Game object,
 * stopping any earlier submission. When the request ends, SubmitCallback sends the result to
 * OnError or OnSuccess and raises the matching UnityEvent. The loading overlay fades in before the
 * request and out after it. Pressing Tab moves focus to the selectable below the current one.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Networking;

public abstract class CreatorUserController : MonoBehaviour {
    public string apiEndpoint;

    public InputField[] formFields;
    public FormMessage formMessage;

    private IEnumerator submitRoutine;

    public NewUICanvasGroup loadingOverlay;
    public UnityEvent submitSuccessCallback;
    public UnityEvent submitErrorCallback;

    /// <summary>
    /// Starts empty so Submit can loop over it before SetAdditionalRequestFields is called; a null
    /// passed to that setter would make the loop throw.
    /// </summary>
    private PostWebRequestFormField[] additionalRequestFields = new PostWebRequestFormField[0];

    private EventSystem system;

    private void Start() {
        system = EventSystem.current;
    }

    public virtual void SetAdditionalRequestFields(PostWebRequestFormField[] fields) {
        additionalRequestFields = fields;
    }

	public virtual void Submit () {
        if (formMessage) {
            formMessage.HideMessage();
        }

        List<PostWebRequestFormField> formValues = new List<PostWebRequestFormField>();
        for (int i = 0; i < formFields.Length; i++) {
            // The GameObject name of each input becomes the form key, so renaming an input in the
            // scene changes the field name the server receives.
            formValues.Add(new PostWebRequestFormField(formFields[i].gameObject.name, formFields[i].text));
        }
        for(int i = 0;i < additionalRequestFields.Length;i++) {
            formValues.Add(new PostWebRequestFormField(additionalRequestFields[i].fieldName, additionalRequestFields[i].fieldValue));
        }

        TalnovoWebRequest webRequest = new TalnovoWebRequest(
            Game.game,
            formValues.ToArray(),
            apiEndpoint
        );
        // Only the newest submission's routine reaches SubmitCallback; the new routine fades the
        // overlay in and out again.
        if (submitRoutine != null) Game.game.StopCoroutine(submitRoutine);
        submitRoutine = SubmitRoutine(webRequest);
        Game.game.StartCoroutine(submitRoutine);
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Tab)) {
            // Relies on a currently selected object that carries a Selectable;
            // FindSelectableOnDown follows that Selectable's navigation to the element below it.
            var next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
            if (next != null) {

                var inputfield = next.GetComponent<InputField>();
                if (inputfield != null)
                    inputfield.OnPointerClick(new PointerEventData(system));  //if it's an input field, also set the text caret

                system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
            }
        }
    }

    private IEnumerator SubmitRoutine(TalnovoWebRequest webRequest) {
        loadingOverlay.FadeIn();
        var requestRoutine = new ReturnDataCoroutine(Game.game, webRequest.PostRequestRoutine());
        // Waits for the request coroutine to finish before its result is read.
        yield return requestRoutine.coroutine;
        SubmitCallback(requestRoutine.result);
        loadingOverlay.FadeOut();
    }

    public virtual void SubmitCallback(object result) {
        // The result is either a TalnovoError or the raw response text, and only an error object
        // with type "error" takes the error path.
        if (TalnovoWebRequest.IsTalnovoError(result)) {
            TalnovoError errorObject = (TalnovoError)result;
            Debug.LogError(errorObject.message);
            OnError(errorObject);
            submitErrorCallback.Invoke();
        } else {
            OnSuccess(result);
            submitSuccessCallback.Invoke();
        }
    }

    /// <summary>
    /// Subclasses handle the two outcomes, and the matching UnityEvent fires after each one
    /// returns.
    /// </summary>
    public abstract void OnError(TalnovoError error);
    public abstract void OnSuccess(object result);

    public void ClearForm() {
        foreach (InputField input in formFields) {
            input.text = string.Empty;
        }
    }
}
