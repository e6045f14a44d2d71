// Stand-in for UnityEngine.UI (engine not available here).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		private Color graphicColor = Color.white;

		public virtual Color color
		{
			get { return graphicColor; }
			set { graphicColor = value; }
		}

		public RectTransform rectTransform
		{
			get
			{
				RectTransform rect = GetComponent<RectTransform>();
				if (rect == null)
					rect = gameObject.AddComponent<RectTransform>();
				return rect;
			}
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		private float imageFillAmount = 1f;

		public Sprite sprite { get; set; }

		public float fillAmount
		{
			get { return imageFillAmount; }
			set { imageFillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Text : MaskableGraphic
	{
		private string textValue = "";

		public int fontSize { get; set; } = 14;

		public virtual string text
		{
			get { return textValue; }
			set { textValue = value == null ? "" : value; }
		}

		// Plain approximation: no font metrics here.
		public virtual float preferredWidth
		{
			get { return textValue.Length * fontSize * 0.5f; }
		}

		public virtual float preferredHeight
		{
			get { return textValue.Length == 0 ? 0f : (textValue.Split('\n').Length) * fontSize; }
		}
	}

	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		private static List<Selectable> selectables = new List<Selectable>();
		private bool selectableInteractable = true;
		private ColorBlock selectableColors = new ColorBlock { normalColor = Color.white, highlightedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f) };

		public bool interactable
		{
			get { return selectableInteractable; }
			set { selectableInteractable = value; }
		}

		/// <summary>
		/// Read-only here, unlike Unity, where colors can also be set.
		/// </summary>
		public ColorBlock colors
		{
			get { return selectableColors; }
		}

		public Image image
		{
			get { return GetComponent<Image>(); }
		}

		// Unity's automatic navigation, on positions: the best-scored interactable Selectable below.
		public Selectable FindSelectableOnDown()
		{
			Vector3 dir = Vector3.down;
			Vector3 pos = transform.position;
			float maxScore = float.NegativeInfinity;
			Selectable best = null;
			foreach (Selectable sel in selectables)
			{
				if (sel == this || sel == null || !sel.interactable)
					continue;
				Vector3 v = sel.transform.position - pos;
				float dot = Vector3.Dot(dir, v);
				if (dot <= 0f)
					continue;
				float score = dot / Vector3.Dot(v, v);
				if (score > maxScore)
				{
					maxScore = score;
					best = sel;
				}
			}
			return best;
		}

		protected override void OnEnable()
		{
			selectables.Remove(this);
			selectables.Add(this);
		}

		protected override void OnDisable()
		{
			selectables.Remove(this);
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		private ButtonClickedEvent buttonOnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return buttonOnClick; }
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (enabled && gameObject.activeInHierarchy && interactable)
				onClick.Invoke();
		}
	}

	public class InputField : Selectable, IPointerClickHandler
	{
		public class OnChangeEvent : UnityEvent<string> { }

		private string fieldText = "";
		private bool focused;
		private OnChangeEvent fieldOnValueChanged = new OnChangeEvent();

		public string text
		{
			get { return fieldText; }
			set
			{
				if (value == null)
					value = "";
				if (fieldText == value)
					return;
				fieldText = value;
				onValueChanged.Invoke(fieldText);
			}
		}

		public OnChangeEvent onValueChanged
		{
			get { return fieldOnValueChanged; }
		}

		public bool isFocused
		{
			get { return focused; }
		}

		public void ActivateInputField()
		{
			if (!(enabled && gameObject.activeInHierarchy) || !interactable)
				return;
			focused = true;
			if (EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(gameObject);
		}

		public void DeactivateInputField()
		{
			focused = false;
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			ActivateInputField();
		}

		protected override void OnDisable()
		{
			focused = false;
			base.OnDisable();
		}
	}

	public class Slider : Selectable
	{
		private float sliderValue;

		// The slider's range keeps its defaults, 0 to 1.
		public float value
		{
			get { return sliderValue; }
			set { sliderValue = Mathf.Clamp01(value); }
		}
	}

	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		/// <summary>
		/// Moves nothing, unlike Unity, where dragging scrolls the content.
		/// </summary>
		public virtual void OnDrag(PointerEventData eventData)
		{
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}
	}

	public class LayoutElement : UIBehaviour
	{
		public virtual float minWidth { get; set; } = -1f;
		public virtual float minHeight { get; set; } = -1f;
		public virtual float preferredWidth { get; set; } = -1f;
		public virtual float preferredHeight { get; set; } = -1f;
	}

	public abstract class LayoutGroup : UIBehaviour
	{
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
	}

	public static class LayoutUtility
	{
		// Plain: the larger of a LayoutElement's min/preferred height and a Text's preferred height.
		public static float GetPreferredHeight(RectTransform rect)
		{
			float height = 0f;
			LayoutElement element = rect.GetComponent<LayoutElement>();
			if (element != null)
				height = Mathf.Max(height, Mathf.Max(element.minHeight, element.preferredHeight));
			Text label = rect.GetComponent<Text>();
			if (label != null)
				height = Mathf.Max(height, label.preferredHeight);
			return height;
		}
	}
}
