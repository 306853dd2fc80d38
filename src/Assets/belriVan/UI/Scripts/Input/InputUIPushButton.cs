/*
 * A click button that invokes its registered single-click callbacks on every click. Its
 * double-click callbacks run when two clicks land within 0.4 seconds and 5 pixels of each other.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;


public class InputUIPushButton : MonoBehaviour, IPointerClickHandler
{
	[SerializeField]
    private float m_doubleClickTimeDelta = 0.4f;
    [SerializeField]
    private float m_doubleClickMaxPositionDelta = 5.0f;

    private float m_lastClickTime;
    private Vector2 m_lastClickPos;

    private Action m_clickEventReceiver;
    private Action m_doubleClickEventReceiver;

    private void Start()
    {
        m_lastClickTime = -1.0f;
    }

    public void RegisterEventReceiver(Action callback, bool singleClick, bool doubleClick)
    {
        if (singleClick)
        {
            m_clickEventReceiver += callback;
        }

        if (doubleClick)
        {
            m_doubleClickEventReceiver += callback;
        }
    }

    public void OnPointerClick(PointerEventData data)
    {
        // Double detection runs only when a double-click receiver exists. The double callbacks
        // fire before the single ones, so a callback registered for both runs twice on a double.
        if (m_doubleClickEventReceiver != null)
        {
            if (Time.time - m_lastClickTime < m_doubleClickTimeDelta)
            {
                if (Vector2.Distance(data.position, m_lastClickPos) < m_doubleClickMaxPositionDelta)
                {
                    m_doubleClickEventReceiver();
                    // Resetting to −1 makes the next click start a new pair: clicks at 1.0 and 1.3
                    // s fire a double, and a third at 1.5 s does not.
                    m_lastClickTime = -1.0f;
                }
                else
                {
                    StoreClick(data.position);
                }
            }
            else
            {
                StoreClick(data.position);
            }
        }

        if (m_clickEventReceiver != null)
        {
            m_clickEventReceiver();
        }

        data.Use();
    }

    private void StoreClick(Vector2 position)
    {
        m_lastClickPos = position;
        m_lastClickTime = Time.time;
    }
}
