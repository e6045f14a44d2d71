using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Base button. Awake wires button.onClick to the virtual OnClick and finds the game by the "_Game"
/// object name, so buttons that no one initializes work too. A press held 0.75 s is a long click;
/// the click that follows its release still arrives, with isLongClick set.
/// </summary>
public class TalnovoButton : NewUICanvasGroup, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	[HideInInspector] public Game game;
	public Button button;
	public Image image;
	[HideInInspector] public bool isBeingDragged;
	[HideInInspector] public bool isLongClick;

	protected override void Awake()
	{
		base.Awake();
		if (button == null)
			button = GetComponent<Button>();
		if (image == null)
			image = GetComponent<Image>();
		GameObject gameHolder = GameObject.Find("_Game");
		if (gameHolder != null)
			game = gameHolder.GetComponent<Game>();
		if (button != null)
			button.onClick.AddListener(OnClick);
	}

	public virtual void Initialization(Game game)
	{
		this.game = game;
	}

	public virtual void OnClick()
	{
	}

	public virtual void OnLongClick()
	{
	}

	public virtual void OnPointerDown(PointerEventData eventData)
	{
		isLongClick = false;
		StopCoroutine("LongClickRoutine");
		StartCoroutine("LongClickRoutine");
	}

	public virtual void OnPointerUp(PointerEventData eventData)
	{
		StopCoroutine("LongClickRoutine");
	}

	/// <summary>
	/// A drag cancels the long click. The click after a drag comes before OnEndDrag, so it still
	/// sees isBeingDragged.
	/// </summary>
	public virtual void OnBeginDrag(PointerEventData eventData)
	{
		isBeingDragged = true;
		StopCoroutine("LongClickRoutine");
	}

	public virtual void OnDrag(PointerEventData eventData)
	{
	}

	public virtual void OnEndDrag(PointerEventData eventData)
	{
		isBeingDragged = false;
	}

	IEnumerator LongClickRoutine()
	{
		yield return new WaitForSeconds(0.75f);
		isLongClick = true;
		OnLongClick();
	}
}
