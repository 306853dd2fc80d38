/*
 * Track event that enables the Animator on its own object when triggered and ignores the impact.
 * Without an Animator it does nothing.
 */
using UnityEngine;

public class EventAnimation : MonoBehaviour, ITrackEvent
{
    public void TriggerEvent(Impact unusedImpact)
    {
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.enabled = true;
        }
    }
}
