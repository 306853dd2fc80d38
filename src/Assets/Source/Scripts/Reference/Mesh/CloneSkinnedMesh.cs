/*
 * Rebuilds a copy of a given SkinnedMeshRenderer under this object. The copy shares the source's
 * mesh and material but is bound to this object's own bone hierarchy, matched by bone name.
 * CreateMesh builds the renderer and parents it with an identity local transform; bone lookup is a
 * recursive, depth-first search by name.
 */
using UnityEngine;

public class CloneSkinnedMesh : MonoBehaviour
{
    public void CreateMesh( SkinnedMeshRenderer sourceSMR )
    {
        GameObject obj = CreateClonedSkinnedMeshRenderer( sourceSMR );

        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
    }

    //-------------------------------------------------------------------------

    private GameObject CreateClonedSkinnedMeshRenderer( SkinnedMeshRenderer sourceSMR )
    {
        GameObject obj = new GameObject( "mergedMesh" );
        obj.layer = gameObject.layer;

        SkinnedMeshRenderer clonedSMR = obj.AddComponent<SkinnedMeshRenderer>();

        // Bones keep the source's order, so the shared mesh's bone weights still point at the
        // matching slots. A bone that isn't found stays null and is logged.
        clonedSMR.bones = FindBonesByName( transform, sourceSMR.bones );
        clonedSMR.rootBone = FindBoneByName( transform, sourceSMR.rootBone.name );
        clonedSMR.sharedMesh = sourceSMR.sharedMesh;
        clonedSMR.material = sourceSMR.sharedMaterial;
        // Bounds come from the mesh itself, because the bones now belong to a different hierarchy.
        clonedSMR.localBounds = sourceSMR.sharedMesh.bounds;

        return obj;
    }

    //-------------------------------------------------------------------------

    private Transform[] FindBonesByName( Transform root, Transform[] sourceBones )
    {
        Transform[] targetBone = new Transform[sourceBones.Length];

        for( int i = 0; i < sourceBones.Length; i++ )
        {
            targetBone[i] = FindBoneByName( root, sourceBones[i].name );
            if( targetBone[i] == null )
            {
                Console.LogError( "Could not transfer bones from player to ragdoll -> Bone not found by name: " + sourceBones[i].name, ConsoleCategory.Graphics );
            }
        }

        return targetBone;
    }

    //-------------------------------------------------------------------------

    private Transform FindBoneByName( Transform root, string name )
    {
        // Find checks only direct children, so the search recurses into each child in order and
        // the first match wins. The root itself is never matched, and the method returns null when
        // nothing matches.
        Transform tmp = root.Find( name );

        if( tmp != null )
        {
            return tmp;
        }
        for( int i = 0; i < root.childCount; i++ )
        {
            tmp = FindBoneByName( root.GetChild( i ), name );

            if( tmp != null )
            {
                return tmp;
            }
        }

        return null;
    }
}
