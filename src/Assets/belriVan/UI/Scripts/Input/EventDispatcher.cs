/*
 * A selectable UI element that raises a configured EventManager event on pointer click or submit.
 * It ignores a second activation that comes within 0.4 seconds and 5 pixels of the previous one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputUIEventDispatcher : Selectable, IPointerClickHandler, ISubmitHandler
{
    [SerializeField]
    private EventCollection m_clickEventReceiver;

    private float m_doubleClickTimeDelta = 0.4f;
    private float m_doubleClickMaxPositionDelta = 5.0f;

    private float m_lastClickTime;
    private Vector2 m_lastClickPos;

    private void Start()
    {
        m_lastClickTime = -1.0f;
    }

    public void OnPointerClick(PointerEventData data)
    {
        OnActivate(data, data.position);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        // noop to avoid press effect
    }

    public void OnSubmit(BaseEventData eventData)
    {
        // Submits use position zero, so two submits within 0.4 seconds always count as a double
        // and the second is dropped.
        OnActivate(eventData, Vector2.zero);
    }

    private void OnActivate(BaseEventData data, Vector2 position)
    {
        bool isDoubleClick = false;
        if (Time.time - m_lastClickTime < m_doubleClickTimeDelta &&
            Vector2.Distance(position, m_lastClickPos) < m_doubleClickMaxPositionDelta)
        {
            isDoubleClick = true;
        }

        // The click is stored even when it is a double, so each rapid repeat is compared with the
        // one just before it.
        StoreClick(position);

        if (!isDoubleClick)
        {
            EventManager.TriggerEvent(m_clickEventReceiver);
        }

        data.Use();
    }

    private void StoreClick( Vector2 position)
    {
        m_lastClickPos = position;
        m_lastClickTime = Time.time;
    }
}
