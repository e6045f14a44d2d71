/*
 * Holds plain data types for form fields and errors, plus a component that passes every drag event
 * it receives to each listed ScrollRect, so a drag that starts on the input field still scrolls
 * the views around it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class TalnovoError
{
	public string type;
	public int status;
	public string message;
}

public class PostFormField
{
	public string name;
	public string text;
	
	public PostFormField(string name,string text)
	{
		this.name = name;
		this.text = text;
	}
}

public class PostFormInputField : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public InputField inputField;
	public string inputFieldName;
	/// <summary>
	/// With an empty list, drag events on the field reach no scroll view.
	/// </summary>
	public List<ScrollRect> dragScrollRects = new List<ScrollRect>();
	
	public void OnBeginDrag(PointerEventData eventData)
	{
		foreach(var scroll in dragScrollRects)
		{
			scroll.OnBeginDrag(eventData);
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		foreach(var scroll in dragScrollRects)
		{
			scroll.OnDrag(eventData);
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		foreach(var scroll in dragScrollRects)
		{
			scroll.OnEndDrag(eventData);
		}
	}
}
