/*
 * Shows an auto-complete list pinned under an input field. Typing in the focused field activates
 * the list, starts the loading indicator and restarts a 0.2 second delay before the caller's
 * delegate runs. The caller then fills the list through ClearAllResults and AddResult. Rows are
 * pooled instead of destroyed, and after Initialization, Update keeps the list at the field's
 * lower-left corner and width.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AutoCompleteList : MonoBehaviour
{
	public delegate void OnValueChangedDelegate();
	
	private Game game;

	public RectTransform rectTransform;
	public AutoCompleteResult autoCompleteResultPrefab;
	public RectTransform resultsHolder;

	[HideInInspector]
	public InputField inputField;
	private RectTransform inputFieldRectTransform;
	
	private bool isInitialized = false;
	
	public LoadingHolder loadingHolder;

	public List<AutoCompleteResult> results = new List<AutoCompleteResult>();
	public List<AutoCompleteResult> resultsPool = new List<AutoCompleteResult>();

	private Vector3[] inputFieldWorldCorners = new Vector3[4];
	private IEnumerator delayOnValueChangedRoutine = null;
	
	public void Initialization(Game game, InputField inputField, OnValueChangedDelegate onValueChangedDelegate)
	{
		this.game = game;
		rectTransform = (RectTransform)transform;
		inputFieldRectTransform = (RectTransform)inputField.transform;

		this.inputField = inputField;
		this.inputField.onValueChanged.AddListener(delegate(string text)
		{
			// Text changes made while the field is not focused do not trigger a lookup.
			if (inputField.isFocused)
			{
				if (!gameObject.activeSelf)
				{
					gameObject.SetActive(true);
				}
				
				if (!loadingHolder.IsLoading())
				{
					loadingHolder.StartLoading();
				}
				
				// Each keystroke restarts the wait, so if keys arrive every 0.1 s the delegate
				// runs only 0.2 s after the last one.
				if (delayOnValueChangedRoutine != null)
				{
					game.StopCoroutine(delayOnValueChangedRoutine);
				}
				
				delayOnValueChangedRoutine = DelayOnValueChangedRoutine(onValueChangedDelegate);
				game.StartCoroutine(delayOnValueChangedRoutine);
			}
		});
		
		loadingHolder.Initialization(game);
		isInitialized = true;
	}
	
	private IEnumerator DelayOnValueChangedRoutine(OnValueChangedDelegate onValueChangedDelegate)
	{
		yield return new WaitForSeconds(0.2f);
		onValueChangedDelegate.Invoke();
	}
	
	public void AddResult(string text)
	{
		AutoCompleteResult result = null;
		if (resultsPool.Count > 0)
		{
			// Reuses the first pooled row; a new row is instantiated, parented and initialized
			// only when the pool is empty.
			result = resultsPool[0];
			resultsPool.Remove(result);
			result.gameObject.SetActive(true);
		}
		else
		{
			result = Instantiate(autoCompleteResultPrefab);
			result.transform.SetParent(resultsHolder);
			result.Initialization(game);
            result.SetAutoCompleteList(this);
		}
		results.Add(result);
		result.transform.localScale = Vector3.one;
		// Moving each row to last sibling keeps rows in the order they were added, reused ones
		// included.
		result.transform.SetAsLastSibling();
		result.label.text = text;
	}
	
	public void ClearAllResults()
	{
		foreach (AutoCompleteResult result in results)
		{
			resultsPool.Add(result);
			result.gameObject.SetActive(false);
		}
		results.Clear();
	}

	private void Update()
	{
		if (!isInitialized) return;
		
		inputFieldRectTransform.GetWorldCorners(inputFieldWorldCorners);

		// GetWorldCorners fills corners clockwise from bottom-left, so index 0 is the lower-left
		// corner.
		Vector3 lowerLeftCorner = inputFieldWorldCorners[0];

		transform.position = lowerLeftCorner;
		rectTransform.sizeDelta = new Vector2(inputFieldRectTransform.sizeDelta.x, rectTransform.sizeDelta.y);
	}
}
