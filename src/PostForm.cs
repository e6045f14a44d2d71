/*
 * Posts a form to a server: a submit click runs SubmitForm, which starts the PostFormToServer
 * coroutine. The coroutine first waits on the GUI's connection check and stops with a notification
 * if it fails. Otherwise it builds a WWWForm from the inspector input fields, then the stored
 * fields, then whatever AddFormField adds, posts it to url and hands the reply text to
 * PostCallback. Subclasses shape this flow through the virtual hooks, which here only return their
 * argument or this, for chaining.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PostForm : MonoBehaviour {
	protected Game game;
	private PostFormField[] fields = new PostFormField[0];

	[HideInInspector]
	public string url;
	public PostFormInputField[] postFormInputFields;
	public Button submitButton;
	public string postFormToServerMessage = "Setting up Talnovo...";
	public FormMessage formMessage;

	public virtual void Initialization (Game game) {
		this.game = game;

		if (submitButton != null) {
			submitButton.onClick.AddListener ( delegate {
				SubmitForm ();
			});
		}
	}

	protected virtual void SubmitForm () {
		// The coroutine is started by its name as a string, so renaming PostFormToServer breaks
		// this call without a compile error.
		StartCoroutine ("PostFormToServer");
	}

	IEnumerator PostFormToServer () {
		StartLoading ();

		// This runs on the GUI's MonoBehaviour, and yielding on it makes this coroutine wait until
		// the check has set hasInternetConnection.
		yield return game.gui.StartCoroutine (
			"CheckInternetConnection",
			Game.checkConnectionUrl
		);

		if (!game.gui.hasInternetConnection) {
			game.gui.alertOverlay
				.Reset ()
				.SetupForNotification ()
				.SetTitle ("Couldn't connect to Talnovo!")
				.SetMessage ("Please check your internet connection and try again.")
				.FadeIn (1);
			
			submitButton.interactable = true;
			yield break;
		}

		WWWForm form = new WWWForm ();

		foreach (PostFormInputField postFormInputField in postFormInputFields) {
			form.AddField (
				postFormInputField.inputFieldName, 
				postFormInputField.inputField.text
			);
		}

		// Stored fields go after the input fields and before AddFormField, so a subclass can
		// extend the request in two ways.
		foreach (PostFormField field in fields) {
			form.AddField (
				field.name,
				field.text
			);
		}

		form = AddFormField (form);

		WWW www = new WWW (url, form);
		yield return www;
		string response = www.text;
		www.Dispose ();
		www = null;

		if (Debug.isDebugBuild) { Debug.Log (response); }

		StopLoading ();
		PostCallback (response);
	}

	protected virtual PostForm StartLoading () {
		return this;
	}

	protected virtual PostForm StopLoading () {
		return this;
	}

	protected virtual WWWForm AddFormField (WWWForm form) {
		return form;
	}

	protected virtual PostForm PostCallback (string response) {
		return this;
	}

	protected virtual PostForm SetFields (params PostFormField[] fields) {
		this.fields = fields;
		return this;
	}

	protected virtual PostFormField[] GetFields () {
		return fields;
	}

  protected virtual PostForm ClearFields () {
    fields = new PostFormField[0];
    return this;
  }

	public virtual PostForm ResetForm () {
		foreach (PostFormInputField postFormInputField  in postFormInputFields) {
			postFormInputField.inputField.text = string.Empty;
		}

    if (formMessage != null) {
      formMessage.HideMessage ();
    }

		return this;
	}

	public virtual PostForm SetPostFormToServerMessage (string message) {
		postFormToServerMessage = message;
		return this;
	}
}
