/*
 * Two-state switch that raises onCallback when turned on and offCallback when turned off. On and
 * Off raise their event even when the state is already set, while Toggle flips the state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TalnovoToggle : MonoBehaviour {
    public UnityEvent onCallback;
    public UnityEvent offCallback;

    bool on = false;

    public void Toggle() {
        if (on) {
            offCallback.Invoke();
            on = false;
        } else {
            onCallback.Invoke();
            on = true;
        }
    }

    public void On() {
        onCallback.Invoke();
        on = true;
    }

    public void Off() {
        offCallback.Invoke();
        on = false;
    }
}
