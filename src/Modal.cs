/*
 * Confirmation dialog: ShowModal stores the action and raises onShowModal, and OnConfirm runs that
 * action once and then clears it, so a repeated confirm does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Modal : MonoBehaviour {
    UnityAction action;

    public UnityEvent onShowModal;
    public Text title;
    public Text message;

    public void OnConfirm() {
        if(action != null) {
            action();
            action = null;
        }
    }

    public void SetTitle(string title) {
        this.title.text = title;
    }

    public void SetMessage(string message) {
        this.message.text = message;
    }

    public void ShowModal(UnityAction action) {
        this.action = action;
        onShowModal.Invoke();
    }
}
