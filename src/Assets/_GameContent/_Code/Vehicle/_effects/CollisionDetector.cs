/*
 * Forwards this object's physics collision messages to assignable delegates, so other components
 * can react to collisions on objects they do not own.
 */
using UnityEngine;
using System;

public class CollisionDetector : MonoBehaviour
{
    public Action<Collision> CollisionEnter { get; set; }
    public Action<Collision> CollisionStay { get; set; }
    public Action<Collision> CollisionExit { get; set; }

    private void OnCollisionEnter(Collision c)
    {
        // With no subscriber the message is ignored. Subscribers can attach with += because the
        // setter stores the combined delegate.
        if (CollisionEnter != null)
        {
            CollisionEnter(c);
        }
    }

    private void OnCollisionStay(Collision c)
    {
        if (CollisionStay != null)
        {
            CollisionStay(c);
        }
    }

    private void OnCollisionExit(Collision c)
    {
        if (CollisionExit != null)
        {
            CollisionExit(c);
        }
    }
}
