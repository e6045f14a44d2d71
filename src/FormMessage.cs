using UnityEngine;
using UnityEngine.UI;

/*
 * Text for showing error and success messages below forms.
 */
public class FormMessage : MonoBehaviour {

	public Text message;
	
	// Setter for "message"
	public FormMessage SetMessage(string message) {
		this.message.text = message;
		return this;
	}
	
	// Setter for active status.
	public FormMessage ShowFormMessage() {
		this.gameObject.SetActive(true);
		return this;
	}
	
	// Hide message by clearing text and deactivating text.
	public FormMessage HideMessage() {
		message.text = string.Empty;
		this.gameObject.SetActive(false);
		return this;
	}
	
}
