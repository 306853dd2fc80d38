/*
 * Sets the bar's right anchor to value, a fraction of parent width.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    [SerializeField]
    private RectTransform m_bar;

    public void SetValue(float value)
    {
        m_bar.anchorMax = new Vector2(value, 1.0f);
    }
}
