/*
 * Toast that switches between a loading panel and an error panel. SetState activates exactly one
 * of the two according to the State value.
 */
using UnityEngine;
using UnityEngine.UI;

public class InternetConnectionToastMessage : MonoBehaviour
{
    public GameObject errorPanel;
    public GameObject loadingPanel;
    public Button retryButton;
    public Text loadingText;
    private State state;

    public void SetState(State state) {
        this.state = state;
        if(this.state == State.Error) {
            errorPanel.SetActive(true);
            loadingPanel.SetActive(false);
        } else if(this.state == State.Loading) {
            errorPanel.SetActive(false);
            loadingPanel.SetActive(true);
        }
    }


    /// <summary>
    /// Loading is the enum's default value, so state holds Loading before any SetState call.
    /// </summary>
    public enum State {
		Loading,
        Error
	}
}
