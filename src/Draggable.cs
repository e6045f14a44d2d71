/*
 * Base for draggable UI elements: it receives the begin, drag and end drag events plus an Awake
 * hook, all as empty virtual methods that subclasses override.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    #region Callbacks

    protected virtual void Awake()
    {
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
    }

    #endregion
}
