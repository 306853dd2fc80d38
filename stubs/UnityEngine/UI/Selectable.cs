// Stand-in for Unity UI's Selectable and Button (Unity can't be had here): a pointer down selects an interactable
// Selectable; a click or submit on an active, interactable Button invokes its onClick (persistent calls, then listeners).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		bool m_interactable = true;

		internal bool interactable
		{
			get { return m_interactable; }
			set { m_interactable = value; }
		}

		// its own flag and every enabled CanvasGroup on it and above it
		internal bool IsInteractable()
		{
			if (!m_interactable)
			{
				return false;
			}
			for (Transform t = transform; t != null; t = t.m_parent)
			{
				var group = t.gameObject.GetComponent<CanvasGroup>();
				if (group != null && group.enabled && !group.interactable)
				{
					return false;
				}
			}
			return true;
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable() && EventSystem.current != null)
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}
		}

		// only the look of the pressed state changes in Unity; nothing is drawn here
		public virtual void OnPointerUp(PointerEventData eventData)
		{
		}
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		ButtonClickedEvent m_onClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_onClick; }
			private set { m_onClick = value; }
		}

		void Press()
		{
			if (IsActive() && IsInteractable())
			{
				m_onClick.Invoke();
			}
		}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			Press();
		}

		void ISubmitHandler.OnSubmit(BaseEventData eventData)
		{
			Press();
		}
	}
}
