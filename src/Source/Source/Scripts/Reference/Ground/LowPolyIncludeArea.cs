/*
 * Box-shaped area test. The BoxCollider's center and size are copied into local-space Bounds, and
 * world points are tested after being transformed into local space. UpdateLocals must run before
 * IsPointInside, or the bounds keep their default empty value. It also draws a green gizmo and
 * logs an error when the active scene is "gameplay".
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class LowPolyIncludeArea : MonoBehaviour
{
    private BoxCollider m_boxCollider;
    private Bounds m_objectSpaceBounds;
    private Vector3 m_objSpacePos;

    public void UpdateLocals()
    {
        UpdateCollider();
        UpdateBounds();
    }

    public bool IsPointInside( Vector3 worldPos )
    {
        // Inverse-transforming the point makes the test honour the object's rotation and scale,
        // which world-space Bounds could not.
        m_objSpacePos = transform.InverseTransformPoint( worldPos );
        return m_objectSpaceBounds.Contains( m_objSpacePos );
    }

    private void UpdateBounds()
    {
        m_objectSpaceBounds.center = m_boxCollider.center;
        m_objectSpaceBounds.size = m_boxCollider.size;
    }

    private void UpdateCollider()
    {
        if( m_boxCollider == null )
        {
            m_boxCollider = GetComponent<BoxCollider>();
        }
    }

    private void Start()
    {
        if( SceneManager.GetActiveScene().name == "gameplay" )
        {
            Debug.LogError( "LowPolyInculdeAreas should not be in exported track scenes!", this );
        }
    }

    private void OnDrawGizmosSelected()
    {
        UpdateCollider();
        Gizmos.color = Color.green;
        Gizmos.matrix = transform.localToWorldMatrix;
        // With the gizmo matrix set to the object's transform, the collider's local center and
        // size draw rotated and scaled like the box.
        Gizmos.DrawCube( m_boxCollider.center, m_boxCollider.size );
    }
}
