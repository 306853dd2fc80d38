/*
 * A pointer-held button that reports a digital pressed state and an analog value. The value rises
 * toward 1 while held and falls to 0 after release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputUIHoldButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	[SerializeField]
	private float m_riseSpeed = 0.5f;
	[SerializeField]
	private float m_fallSpeed = 1.0f;

	private bool m_holdActive;

	private float m_holdValue;

	private void Start()
	{
		m_holdValue = 0.0f;
	}
	
	public void OnPointerDown(PointerEventData data)
	{
		// Each press restarts the ramp from 0.
		m_holdValue = 0.0f;
		m_holdActive = true;
        data.Use();
    }
	
	public void OnPointerUp(PointerEventData data)
	{
		m_holdActive = false;
        data.Use();
    }

	private void Update()
	{
		if (m_holdActive)
		{
			if (m_holdValue < 1.0f)
			{
				// With rise 0.5 and fall 1.0, the full value takes 2 seconds of holding and drops
				// back to 0 in 1 second.
				m_holdValue += Time.deltaTime * m_riseSpeed;
				m_holdValue = Mathf.Min(m_holdValue, 1.0f);
			}
		}
		else
		{
			if (m_holdValue > 0.0f)
			{
				m_holdValue -= Time.deltaTime * m_fallSpeed;
				m_holdValue = Mathf.Max(0.0f, m_holdValue);
			}
		}
	}

	public bool GetDigitalPress()
	{
		return m_holdActive;
	}

	public float GetAnalogPress()
	{
		return m_holdValue;
	}
}
