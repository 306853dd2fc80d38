// Stand-in for Unity's EventSystems (Unity can't be had here): UIBehaviour, the EventSystem (current, selection), the
// event data and the handler interfaces. StandIn.Host (HostUI.cs) delivers the pointer, drag and submit events.
namespace UnityEngine.EventSystems
{
	// no Start here: the subclasses' own private Start methods are the messages
	public abstract class UIBehaviour : MonoBehaviour
	{
		internal bool IsActive()
		{
			return enabled && gameObject.activeInHierarchy;
		}
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem s_current;
		GameObject m_selected;

		public static EventSystem current
		{
			get { return s_current; }
		}

		internal GameObject currentSelectedGameObject
		{
			get { return m_selected; }
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			m_selected = selected;
		}

		void OnEnable()
		{
			s_current = this;
		}

		void OnDisable()
		{
			if (s_current == this)
			{
				s_current = null;
			}
		}
	}

	public class BaseEventData
	{
		internal BaseEventData()
		{
		}

		internal bool used { get; set; }

		public void Use()
		{
			used = true;
		}
	}

	public class PointerEventData : BaseEventData
	{
		internal PointerEventData()
		{
		}

		public Vector2 position { get; internal set; }
		public Vector2 delta { get; internal set; }
	}

	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IInitializePotentialDragHandler : IEventSystemHandler
	{
		void OnInitializePotentialDrag(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	public interface ISubmitHandler : IEventSystemHandler
	{
		void OnSubmit(BaseEventData eventData);
	}
}
