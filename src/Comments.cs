/*
 * Fetches and lists the comments of a post. ShowComments stops any running fetch, destroys the
 * current rows and starts a coroutine on the game that checks the connection, posts the id, parses
 * the JSON and adds one row per comment from the template. The loading grid starts with each fetch
 * and is stopped when there is no connection or after all rows are added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Comments : Panel
{
	private Game game;
	
	public CommentForm commentForm;
	public RectTransform commentsHolder;
	public Comment commentsTemplate;
	public DynamicHeightPanel parentColumn;
	private Coroutine showCommentsRoutine;
	
	public LoadingGrid loadingGrid;

	private string url = "https://app.example/api/get-comments/";
	private List<Comment> comments = new List<Comment>();
	
	public void Initialization(Game game)
	{
		this.game = game;
		
		loadingGrid.Initialization(game);
		commentForm.Initialization(game);
		
		if (Debug.isDebugBuild)
		{
			url = "http://stage.app.example/api/get-comments/";
		}
	}
	
	public Comments ShowComments(int postId)
	{
		// Stopping the old fetch first keeps rows from two posts from mixing.
		if (showCommentsRoutine != null)
		{
			game.StopCoroutine(showCommentsRoutine);
		}
		RemoveComments();
		loadingGrid.StartLoading();
		showCommentsRoutine = game.StartCoroutine(GetCommentsFromServerRoutine(postId));
		
		return this;
	}

	public Comments RemoveComments()
	{
		foreach (Comment comment in comments)
		{
			Destroy(comment.gameObject);
		}
		comments.Clear();
		return this;
	}
	
	private IEnumerator GetCommentsFromServerRoutine(int postId)
	{
		yield return game.gui.StartCoroutine("CheckInternetConnection", Game.checkConnectionUrl);
		if (!game.gui.hasInternetConnection)
		{
			loadingGrid.StopLoading();
			yield break;
		}

		WWWForm form = new WWWForm();
		form.AddField("post_id", postId);
		WWW www = new WWW(url, form);
		yield return www;
		string response = www.text;
		// The response text is read before Dispose releases the request.
		www.Dispose();
		www = null;
		
		TalnovoComments talnovoComments = JsonUtility.FromJson<TalnovoComments>(response);
		// A null parse result ends the routine with no rows added.
		if (talnovoComments == null)
		{
			yield break;
		}
		
		foreach (TalnovoComment postComment in talnovoComments.comments)
		{
			AddComment(postComment);
		}
		
		loadingGrid.StopLoading();
	}
	
	public Comment AddComment(TalnovoComment postComment)
	{
		Comment comment = Instantiate(commentsTemplate);
		comment.transform.SetParent(commentsHolder.transform);
		// Scale is reset after reparenting, because SetParent keeps world scale and can leave a
		// different local scale under a scaled holder.
		comment.transform.localScale = Vector3.one;
		
		comment.comment.text = postComment.comment;
		comment.author.text = postComment.author;
		comment.date.text = postComment.date;

		comments.Add(comment);

		return comment;
	}
}

/// <summary>
/// JsonUtility shape of the comments response: an object holding a comments array.
/// </summary>
[System.Serializable]
public class TalnovoComments
{
	public TalnovoComment[] comments;
}

[System.Serializable]
public class TalnovoComment
{
	public string comment;
	public string author;
	public string date;
}
