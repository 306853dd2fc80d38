/*
 * Maps each ragdoll joint to the matching joint of a driver skeleton, found by name, so ragdoll
 * code can ask which driver transform a joint follows. A lazily created single instance holds the
 * two root transforms and the lookup table. The static Initialize must run before GetSourceJoint,
 * because the table only exists once Initialize has built it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RagdollPoseHelper
{
    private static RagdollPoseHelper s_instance;

    private Transform	m_driverTransform;
    private Transform	m_ragdollTransform;

    // this is a dictionary for faster look up of the ragdoll parent or source
    private Dictionary<int, Transform> m_ragdollID2SourceTransform;

    private bool m_initialized;

    private RagdollPoseHelper()
    {
        m_initialized = false;
    }
    private static RagdollPoseHelper Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new RagdollPoseHelper();
            }
            return s_instance;
        }
    }
    /// <summary>
    /// Sets both roots first, because the instance Initialize reads them at once to build the
    /// table.
    /// </summary>
    public static void Initialize(Transform driver, Transform ragdoll)
    {
        Instance.m_driverTransform = driver;
        Instance.m_ragdollTransform = ragdoll;
        Instance.Initialize();
    }
    public static Transform GetSourceJoint(Transform ragdollJoint)
    {
        return Instance.GetSourceJointByTransform(ragdollJoint);
    }
    /// <summary>
    /// Rebuilds the table from scratch on each call, so a second call drops the old entries.
    /// </summary>
    public void Initialize()
    {
        m_ragdollID2SourceTransform = new Dictionary<int, Transform>();

        // get all ragdoll joints and create the dictionary
        ParentConstraint[] constraints = m_ragdollTransform.GetComponentsInChildren<ParentConstraint>();

        for (int i = 0; i < constraints.Length; i++)
        {
            int ragdollID = constraints[i].Driver.GetInstanceID();
            // search for parent in driverTransform
            Transform trans = m_driverTransform.FindTransformByNameInHierarchy(constraints[i].name);
            // Two constraints with the same Driver make Add throw an ArgumentException.
            m_ragdollID2SourceTransform.Add(ragdollID, trans);

        }

        // These are initialized only after the table is complete.
        RagdollControll[] ragdollComps = m_ragdollTransform.GetComponentsInChildren<RagdollControll>();
        for (int i = 0; i < ragdollComps.Length; i++)
        {
            ragdollComps[i].Initialize();
        }
    }
    private Transform GetSourceJointByTransform(Transform ragdollJoint)
    {
        Transform trans = null;

        int ragdollID = ragdollJoint.GetInstanceID();

        // An unknown joint leaves trans null, so callers get null rather than an exception.
        m_ragdollID2SourceTransform.TryGetValue(ragdollID, out trans);

        return trans;
    }
}
