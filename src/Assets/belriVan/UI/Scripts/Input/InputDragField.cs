/*
 * Tracks a pointer drag over this rect: pressing starts it, and deltas accumulate in units of the
 * rect's size. Releasing or ending the drag resets the sum and clears the active flag, while the
 * start and latest positions stay readable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputUIDragField : MonoBehaviour, 
IDragHandler, IInitializePotentialDragHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IEndDragHandler
{
	private Vector2 m_dragSum;
	private Vector2 m_dragStart;
	private Vector2 m_dragPosition;

    private Vector2 m_normalizeFactor;

	private bool m_dragActive;

	private void Start()
	{
        RectTransform rt = GetComponent<RectTransform>();
        m_normalizeFactor = Vector2.zero;
        // The factors are fixed at Start, so resizing the rect later keeps the old scale.
        m_normalizeFactor.x = 1.0f / rt.rect.width;
        m_normalizeFactor.y = 1.0f / rt.rect.height;
	}

	public void OnInitializePotentialDrag( PointerEventData data )
	{
		m_dragSum = Vector2.zero;
        data.Use();
    }




	public void OnBeginDrag(PointerEventData data)
	{
		m_dragPosition = data.position;
		m_dragStart = m_dragPosition;
		m_dragActive = true;
        data.Use();
    }
	
	public void OnDrag(PointerEventData data)
	{
		// Example: on a 400-pixel-wide field, a 100-pixel horizontal move adds 0.25 to the x sum.
		m_dragSum += NormalizeDrag(data.delta);
		
		m_dragPosition = data.position;
        data.Use();
    }
	
	public void OnEndDrag(PointerEventData data)
	{
		m_dragSum = Vector2.zero;
		m_dragActive = false;
        data.Use();
    }




	public void OnPointerDown(PointerEventData data)
	{
        // Press and release go through the drag handlers, so the field is active and has a
        // position from the first touch; OnBeginDrag resets the start position again once a real
        // drag begins.
        OnBeginDrag(data);
        data.Use();
    }

    public void OnPointerUp(PointerEventData data)
    {
        OnEndDrag(data);
        data.Use();
    }





	private Vector2 NormalizeDrag( Vector2 dragInPixel )
	{
        return Vector2.Scale(dragInPixel, m_normalizeFactor);
	}




	public float GetCurrentDragX()
	{
		return m_dragSum.x;
	}

	public float GetCurrentDragY()
	{
		return m_dragSum.y;
	}

	public Vector2 GetCurrentDrag()
	{
		return m_dragSum;
	}

	public Vector2 GetCurrentPosition()
	{
		return m_dragPosition;
	}

	public Vector2 GetDragStartPosition()
	{
		return m_dragStart;
	}

	public bool isDragging
	{
		get { return m_dragActive; }
	}
}
