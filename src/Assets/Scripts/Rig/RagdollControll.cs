using UnityEngine;
using System.Collections.Generic;

public class RagdollControll : MonoBehaviour
{
    class RagdollJoint
    {
        //rigidbody of this transform
        Transform transform;
        Rigidbody rigidbody;

        Vector3 defaultPosition;
        Quaternion defaultRotation;

        //joint of the model that controlls this transform
        Transform sourceJoint;
    

        public RagdollJoint(Rigidbody rb, Transform sourceRigJoint)
        {
            this.rigidbody = rb;
            transform = rb.transform;
            // Default pose is captured in local space at construction, so Initialize must run
            // while the model is in its relaxed pose.
            defaultPosition = transform.localPosition;
            defaultRotation = transform.localRotation;
            sourceJoint = sourceRigJoint;
        }

        /// <summary>
        /// Set bone position and rotaion to the relaxed pose position
        /// </summary>
        public void ResetToDefaultPose()
        {
            transform.localPosition = defaultPosition;
            transform.localRotation = defaultRotation;
            ApplyVelocity(Vector3.zero);
        }

        /// <summary>
        /// Set bone transform settings to match source transform 
        /// </summary>
        public void MatchSourceRigPose()
        {
            if(sourceJoint != null)
            {
                // Copied in world space, unlike the default pose, so it matches the source
                // regardless of parent hierarchy differences.
                transform.position = sourceJoint.position;
                transform.rotation = sourceJoint.rotation;
                ApplyVelocity(Vector3.zero);
            }
            else
            {
                // Bones without a source joint fall back to their stored relaxed pose.
                ResetToDefaultPose();
            }
        }

        /// <summary>
        /// Reset velocity in bone transform and apply new velocity
        /// </summary>
        /// <param name="velocity"></param>
        public void ApplyVelocity(Vector3 velocity)
        {
            rigidbody.velocity = velocity;
            // Angular velocity is always cleared, even when a non-zero linear velocity is applied.
            rigidbody.angularVelocity = Vector3.zero;
        }
    }

    List<RagdollJoint> m_ragdollJoints;

    /// <summary>
    /// Prepare rigged model to control by ragdoll physics 
    /// </summary>
    public void Initialize()
    {
        // Includes a Rigidbody on this object itself; inactive children are skipped.
        var rigidbodies = GetComponentsInChildren<Rigidbody>();
        m_ragdollJoints = new List<RagdollJoint>(rigidbodies.Length);

        RagdollJoint ragdollJoint;
        for(int i = 0; i < rigidbodies.Length; i++)
        {
            ragdollJoint = new RagdollJoint(rigidbodies[i], RagdollPoseHelper.GetSourceJoint(rigidbodies[i].transform));
            m_ragdollJoints.Add(ragdollJoint);
        }
    }

    /// <summary>
    /// Set bone positin and rotation to match real model rig (During animation)
    /// </summary>
    public void MatchSourceRigPose()
    {
        // Initialize must be called first, otherwise m_ragdollJoints is null.
        for (int i = 0; i < m_ragdollJoints.Count; i++)
            m_ragdollJoints[i].MatchSourceRigPose();
    }

    /// <summary>
    /// Set bone positin and rotaion to rag doll IDLE pose (User control)
    /// </summary>
    public void ResetToDefaultPose()
    {
        for (int i = 0; i < m_ragdollJoints.Count; i++)
            m_ragdollJoints[i].ResetToDefaultPose();
    }

    /// <summary>
    /// Apple velocity to all joints
    /// </summary>
    /// <param name="velocity"></param>
    public void ApplyVelocity(Vector3 velocity)
    {
        for (int i = 0; i < m_ragdollJoints.Count; i++)
            m_ragdollJoints[i].ApplyVelocity(velocity);
    }

}
