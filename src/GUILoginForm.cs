/*
 * Logs a user in against a remote endpoint, either silently with a long-term token kept in
 * PlayerPrefs or through an email and password form. Start picks the path. DoLogin restarts the
 * LogIn coroutine. The outcome either hides this object or shows the form with a message. The
 * token is the trimmed response body of a successful credential login.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;

public class GUILoginForm : MonoBehaviour
{
	public InputField 	                        email;
	public InputField 	                        password;
	public Button 		                        submitButton;
	
	private CallAPI 	                        callApi;
	public Text 		                        messageField;
	
	string url;
	
	void Start ()
	{
		url = "https://www.portal.example/account/authenticate";
		
		if (HasToken())
		{
			DoLogin(true);
		}
		else
		{
			ShowForm();
		}
	}
	
	public void DoLogin (bool useToken)
	{
		// Stopping by name first means a second call cancels a LogIn that is still waiting on its
		// request; this works because the coroutine is also started by its string name.
		StopCoroutine("LogIn");
		StartCoroutine("LogIn", useToken);
	}
	
	private IEnumerator LogIn (bool useToken = false)
	{
		if (useToken)
		{
			WWWForm form = new WWWForm();
			Debug.Log("Using stored token.");
			form.AddField("long_term_token", GetToken());
			
			WWW www = new WWW(url, form);
			yield return www;
			
			// The server must echo the stored token back; any other body, including an empty one,
			// falls through to the form.
			if (ValidateToken(www.text))
			{
				Debug.Log("Token existed and was valid, logged in automatically.");
				Hide();
			}
			else
			{
				ShowForm().ShowMessage("Please log in.");
				Debug.Log("Tried to use token, other token received.");
			}
			
			www.Dispose();
			www = null;
		}
		else
		{
			// Disabled so the form can't be submitted twice while the request is pending; it is
			// re-enabled only on failure, since success hides the form.
			submitButton.interactable = false;
			
			WWWForm form = new WWWForm();
			form.AddField("user_email", email.text);
			form.AddField("user_password", password.text);
			
			WWW www = new WWW(url, form);
			yield return www;
			
			// Any non-blank response counts as success, and that trimmed body becomes the stored
			// token.
			if (CheckData(www.text))
			{
				StoreToken(www.text);
				ShowMessage("Logged in!");
				Debug.Log("Logged in using credentials, stored token.");
				
				yield return new WaitForSeconds(1.0f);
				
				HideForm().Hide();
			}
			else
			{
				submitButton.interactable = true;
				Debug.Log("Tried to use credentials, there was an error.");
				ShowMessage("There was an error, try to log in again.");
			}
			
			www.Dispose();
			www = null;
		}
	}
	
	private bool HasToken ()
	{
		// An existing key that holds an empty string counts as no token.
		return PlayerPrefs.HasKey("long_term_token") && PlayerPrefs.GetString("long_term_token") != string.Empty;
	}
	
	private string GetToken ()
	{
		return PlayerPrefs.GetString("long_term_token");
	}
	
	private bool CheckData (string data)
	{
		return data.Trim() != string.Empty;
	}
	
	private GUILoginForm StoreToken (string token)
	{
		PlayerPrefs.SetString("long_term_token", token.Trim());
		return this;
	}
	
	private GUILoginForm ShowForm ()
	{
		email.gameObject.SetActive(true);
		password.gameObject.SetActive(true);
		
		return this;
	}
	
	private GUILoginForm HideForm ()
	{
		email.gameObject.SetActive(false);
		password.gameObject.SetActive(false);
		return this;
	}
	
	private GUILoginForm Hide ()
	{
		HideForm ();
		gameObject.SetActive(false);
		
		return this;
	}
	
	private GUILoginForm ShowMessage (string message)
	{
		messageField.text = message;
		
		return this;
	}
	
	private bool ValidateToken (string token)
	{
		// False when no token is stored, so a response can only match a non-empty saved token.
		return HasToken() && GetToken() == token.Trim();
	}
}
