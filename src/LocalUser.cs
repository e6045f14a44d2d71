using UnityEngine;

// local variable "database" for handling the data of your current user
public class LocalUser : MonoBehaviour
{
	/// <summary>
	/// Data of the user currently signed in.
	/// </summary>
	public UserData currentUser;
}
