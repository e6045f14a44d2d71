// Stand-in for UnityEngine.EventSystems (engine not available here).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public Vector2 delta;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnEnable()
		{
		}

		protected virtual void OnDisable()
		{
		}
	}

	public class EventSystem : UIBehaviour
	{
		private static List<EventSystem> systems = new List<EventSystem>();
		private GameObject selected;

		public static EventSystem current
		{
			get
			{
				systems.RemoveAll(s => s == null);
				return systems.Count > 0 ? systems[systems.Count - 1] : null;
			}
		}

		public GameObject currentSelectedGameObject
		{
			get { return selected; }
		}

		/// <summary>
		/// Sends no select or deselect events, unlike Unity; here the only effect on the old
		/// selection is deactivating its InputField.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			if (this.selected == selected)
				return;
			if (this.selected != null)
			{
				UnityEngine.UI.InputField field = this.selected.GetComponent<UnityEngine.UI.InputField>();
				if (field != null)
					field.DeactivateInputField();
			}
			this.selected = selected;
		}

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			SetSelectedGameObject(selected);
		}

		/// <summary>
		/// Always false in this stub, while Unity reports true when the pointer is over UI.
		/// </summary>
		public bool IsPointerOverGameObject()
		{
			return false;
		}

		public bool IsPointerOverGameObject(int pointerId)
		{
			return false;
		}

		protected override void OnEnable()
		{
			systems.Remove(this);
			systems.Add(this);
		}

		protected override void OnDisable()
		{
			systems.Remove(this);
		}
	}
}
