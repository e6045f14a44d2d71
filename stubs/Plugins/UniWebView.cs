// Stand-in for the UniWebView plug-in (UniWebView, UniWebViewMessage); no web view here, it fetches the page and keeps what it is told.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;

	public string url;
	public bool backButtonEnable = true;

	// Every script passed to EvaluatingJavaScript, in order.
	public List<string> evaluatedJavaScript = new List<string>();
	public bool isVisible;
	public int cleanCacheCount;

	// Fetches the page through the engine's network and reports finished or failed from the answer.
	public void Load()
	{
		StartCoroutine(LoadRoutine());
	}

	IEnumerator LoadRoutine()
	{
		UnityWebRequest page = UnityWebRequest.Get(url);
		yield return page.Send();
		if (OnLoadComplete != null)
			OnLoadComplete(this, page.error == null, page.error);
	}

	public void EvaluatingJavaScript(string javaScript)
	{
		evaluatedJavaScript.Add(javaScript);
	}

	// direction is the game's UniWebViewTransitionEdge (declared in src/, which this assembly cannot see).
	public void Show(bool fade, Enum direction, float duration, Action finishAction)
	{
		isVisible = true;
		if (finishAction != null)
			finishAction();
	}

	public void Hide(bool fade, Enum direction, float duration, Action finishAction)
	{
		isVisible = false;
		if (finishAction != null)
			finishAction();
	}

	public void CleanCache()
	{
		cleanCacheCount++;
	}

	// Test and host hook: the page sends "uniwebview://path?key=value&...".
	public void ReceiveMessage(string rawMessage)
	{
		if (OnReceivedMessage != null)
			OnReceivedMessage(this, new UniWebViewMessage(rawMessage));
	}
}

public struct UniWebViewMessage
{
	public string rawMessage;
	public string path;
	// Values are kept as they stand in the message (the game un-escapes where it needs to).
	public Dictionary<string, string> args;

	public UniWebViewMessage(string rawMessage)
	{
		this.rawMessage = rawMessage;
		path = string.Empty;
		args = new Dictionary<string, string>();

		string rest = rawMessage;
		int schemeEnd = rest.IndexOf("://", StringComparison.Ordinal);
		if (schemeEnd >= 0)
			rest = rest.Substring(schemeEnd + 3);
		int queryStart = rest.IndexOf('?');
		path = queryStart >= 0 ? rest.Substring(0, queryStart) : rest;
		if (queryStart < 0)
			return;
		foreach (string pair in rest.Substring(queryStart + 1).Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0)
				args[pair.Substring(0, eq)] = pair.Substring(eq + 1);
		}
	}
}
