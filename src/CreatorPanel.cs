/*
 * A panel base whose Reset raises onReset, and subclasses may override it.
 */
using UnityEngine;
using UnityEngine.Events;

public class CreatorPanel : MonoBehaviour { 

    public UnityEvent onReset;

    public virtual void Reset() {
        this.onReset.Invoke();
    }
}
