/*
 * Posts a new comment on the scene shown in the single game panel, using a loading button as the
 * progress indicator while the request runs. Empty text is never submitted, and after a response
 * the form is reset.
 */
using UnityEngine;
using System;

public class CommentForm : PostForm
{
	public LoadingButton loadingButton;
	
	public PostFormInputField commentField;
	
	public SelectInputFieldButton selectInputFieldButton;
	
	public override void Initialization(Game game)
	{
		base.Initialization(game);

		loadingButton.Initialization(game);
		selectInputFieldButton.Initialization(game);

		url = "https://app.example/api/insert-comment/";
		if (Debug.isDebugBuild)
		{
			url = "http://stage.app.example/api/insert-comment/";
		}
	}
	
	protected override void SubmitForm()
	{
		if (!String.IsNullOrEmpty(commentField.inputField.text))
		{
			base.SubmitForm();
		}
	}
	
	protected override WWWForm AddFormField(WWWForm form)
	{
		base.AddFormField(form);
		
		int postId = game.gui.guiScenes.singleGamePanel.GetPostId();
		// With post id 0 the form is sent without scene or author fields.
		if (postId == 0)
		{
			return form;
		}
		
		form.AddField("scene_post_id", postId);
		
		if (game.IsUserLoggedIn())
		{
			// Users who are not logged in send no author field.
			form.AddField("comment_author", game.GetCurrentUser().id);
		}
		
		return form;
	}
	
	protected override PostForm PostCallback(string response)
	{
		base.PostCallback(response);

		TalnovoComment postComment = JsonUtility.FromJson<TalnovoComment>(response);
		Debug.Log(postComment);

		ResetForm();
		
		return this;
	}
	
	protected override PostForm StartLoading()
	{
		loadingButton.StartLoading();
		return this;
	}
	
	protected override PostForm StopLoading()
	{
		loadingButton.StopLoading();
		return this;
	}
}
