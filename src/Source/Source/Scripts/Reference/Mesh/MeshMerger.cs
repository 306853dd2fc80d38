/*
 * Merges several SkinnedMeshRenderers into one skinned mesh under this object: the serialized base
 * parts plus named children of m_meshGroup. Bones from all sources are merged by name into one
 * list with one bind pose per bone. A lookup table per source maps its bone indices into that list
 * and must be filled before any vertex weights are moved. Vertex data is concatenated and triangle
 * indices are shifted. An optional channel that any source has is filled with zeros for sources
 * lacking it. The result uses the first source's root bone and material.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MeshMerger : MonoBehaviour
{
    [SerializeField]
    private SkinnedMeshRenderer[] m_basePartMeshes;

    [SerializeField]
    private Transform m_meshGroup;

    /// <summary>
    /// One dictionary per source, in source order, mapping that source's bone index to the merged
    /// bone index; rebuilt on each merge.
    /// </summary>
    private List<Dictionary<int, int>> m_boneLookUp;

    public void CreateMesh( string[] names )
    {
        // Base parts come first, so sources[0], which supplies the root bone and material, is the
        // first base part when any exist.
        List<SkinnedMeshRenderer> sourceMeshes = new List<SkinnedMeshRenderer>( m_basePartMeshes );

        for( int i = 0; i < names.Length; i++ )
        {
            try
            {
                // A missing name makes Find return null and GetComponent throw. The exception is
                // logged and that name is skipped, so the merge goes on with the rest.
                Transform tmp = m_meshGroup.Find( names[i].Trim() );
                SkinnedMeshRenderer smr = tmp.GetComponent<SkinnedMeshRenderer>();

                sourceMeshes.Add( smr );
            }
            catch( Exception e )
            {
                Debug.LogException( new NullReferenceException( "Invalid mesh name '" + names[i].Trim() + "'.", e ), this );
            }
        }

        GameObject newMesh = CreateMergedSkinnedMeshRenderer( sourceMeshes.ToArray() );
        newMesh.transform.parent = transform;
        newMesh.transform.localPosition = Vector3.zero;
        newMesh.transform.localRotation = Quaternion.identity;
        newMesh.transform.localScale = Vector3.one;
    }

    private GameObject CreateMergedSkinnedMeshRenderer( SkinnedMeshRenderer[] sources )
    {
        // Capacity hints only: 800 * 2450 / 700 is 2800 in integer math, and the lists grow past
        // it if needed.
        int vertCount = 800 * 2450 / 700;
        int triCount = 1800;
        List<Vector3> verts = new List<Vector3>( vertCount );
        List<int> tris = new List<int>( triCount );
        List<Vector2> uv = new List<Vector2>( vertCount );
        List<Vector2> uv2 = new List<Vector2>( vertCount );
        List<Vector3> normals = new List<Vector3>( vertCount );
        List<Color32> vertColors = new List<Color32>( vertCount );
        List<BoneWeight> boneWeights = new List<BoneWeight>( vertCount );
        List<Matrix4x4> bindPoses = new List<Matrix4x4>();
        List<Transform> bones = new List<Transform>();

        m_boneLookUp = new List<Dictionary<int, int>>();

        // Every source's bones are mapped before any vertex is copied, because TransferBoneWeights
        // reads m_boneLookUp.
        for( int i = 0; i < sources.Length; i++ )
        {
            m_boneLookUp.Add( CreateBoneList( sources[i].bones, sources[i].sharedMesh.bindposes, ref bones, ref bindPoses ) );
        }

        bool hasUVs = false;
        bool hasUVs2 = false;
        bool hasVertColors = false;
        bool hasNormals = false;

        for( int i = 0; i < sources.Length; i++ )
        {
            // A channel is written to the merged mesh if at least one source has it.
            hasUVs = hasUVs || sources[i].sharedMesh.uv.Length > 0;
            hasUVs2 = hasUVs2 || sources[i].sharedMesh.uv2.Length > 0;
            hasVertColors = hasVertColors || sources[i].sharedMesh.colors32.Length > 0;
            hasNormals = hasNormals || sources[i].sharedMesh.normals.Length > 0;
        }

        // For example, after a first source of 100 vertices, index 5 of the second source becomes
        // 105.
        int indexOffset = 0;

        BoneWeight[] _sourceWeights = null;
        int[] _sourceTriangles = null;
        int _vertexCount = 0;
        int _triangleCount = 0;

        for( int i = 0; i < sources.Length; i++ )
        {
            Mesh source = sources[i].sharedMesh;

            verts.AddRange( source.vertices );

            _sourceWeights = source.boneWeights;
            _vertexCount = source.vertexCount;

            for( int j = 0; j < _vertexCount; j++ )
            {
                boneWeights.Add( TransferBoneWeights( _sourceWeights[j], i ) );
            }

            _sourceTriangles = source.triangles;
            _triangleCount = _sourceTriangles.Length;

            for( int j = 0; j < _triangleCount; j++ )
            {
                tris.Add( _sourceTriangles[j] + indexOffset );
            }

            indexOffset += _vertexCount;

            if( hasUVs )
            {
                // Zero-filling keeps every channel the same length as the vertex list, which Mesh
                // requires when the channel is set.
                if( source.uv.Length == _vertexCount )
                {
                    uv.AddRange( source.uv );
                }
                else
                {
                    uv.AddRange( new Vector2[_vertexCount] );
                }
            }

            if( hasUVs2 )
            {
                if( source.uv2.Length == _vertexCount )
                {
                    uv2.AddRange( source.uv2 );
                }
                else
                {
                    uv2.AddRange( new Vector2[_vertexCount] );
                }
            }

            if( hasVertColors )
            {
                if( source.colors32.Length == _vertexCount )
                {
                    vertColors.AddRange( source.colors32 );
                }
                else
                {
                    vertColors.AddRange( new Color32[_vertexCount] );
                }
            }

            if( hasNormals )
            {
                if( source.normals.Length == _vertexCount )
                {
                    normals.AddRange( source.normals );
                }
                else
                {
                    normals.AddRange( new Vector3[_vertexCount] );
                }
            }
        }

        Mesh mesh = new Mesh();
        mesh.name = "MergedMesh";
        mesh.SetVertices( verts );
        // All sources go into submesh 0, so the merged mesh draws with one material.
        mesh.SetTriangles( tris, 0 );
        mesh.boneWeights = boneWeights.ToArray();
        mesh.bindposes = bindPoses.ToArray();

        if( hasVertColors )
        {
            mesh.SetColors( vertColors );
        }

        if( hasNormals )
        {
            mesh.SetNormals( normals );
        }

        if( hasUVs )
        {
            mesh.SetUVs( 0, uv );
        }

        if( hasUVs2 )
        {
            mesh.SetUVs( 1, uv2 );
        }

        mesh.RecalculateBounds();
        // Normals are recalculated only when no source had any; if some did, the zero-filled
        // normals are kept.
        if( !hasNormals )
        {
            mesh.RecalculateNormals();
        }

        // Passing true frees the CPU-side copy, so scripts can no longer read the mesh data
        // afterwards.
        mesh.UploadMeshData( true );

        GameObject obj = new GameObject( "mergedMesh" );
        obj.layer = gameObject.layer;

        SkinnedMeshRenderer mergedSMR = obj.AddComponent<SkinnedMeshRenderer>();

        // The bones array and bindPoses share one order, because CreateBoneList appends to both
        // together.
        mergedSMR.bones = bones.ToArray();
        mergedSMR.rootBone = FindBoneByName( transform, sources[0].rootBone.name );
        mergedSMR.sharedMesh = mesh;
        mergedSMR.material = sources[0].sharedMaterial;
        mergedSMR.localBounds = mesh.bounds;

        Animator anim = GetComponent<Animator>();
        if( anim != null )
        {
            // Keeps the animator updating bones whether or not its renderers are visible.
            anim.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        }

        return obj;
    }

    //-------------------------------------------------------------------------

    private Dictionary<int, int> CreateBoneList( Transform[] inputBones, Matrix4x4[] inputBindPoses, ref List<Transform> targetBoneList, ref List<Matrix4x4> targetBindPoses )
    {
        Dictionary<int, int> output = new Dictionary<int, int>();

        for( int i = 0; i < inputBones.Length; i++ )
        {
            // Bones are matched by name, not by reference, so a bone shared by several parts gets
            // one merged slot and keeps the bind pose of the first source that had it.
            int index = targetBoneList.FindIndex( ( Transform t ) => { return t.name == inputBones[i].name; } );

            if( index < 0 )
            {
                // The transform is resolved inside this object's hierarchy by name, not taken from
                // the source; it is null if no such name exists.
                targetBoneList.Add( FindBoneByName( transform, inputBones[i].name ) );
                targetBindPoses.Add( inputBindPoses[i] );
                index = targetBoneList.Count - 1;
            }

            // For example, if bone 0 of a later source is named like merged bone 3, this records 0
            // → 3.
            output.Add( i, index );
        }

        return output;
    }

    //-------------------------------------------------------------------------

    private Transform FindBoneByName( Transform root, string name )
    {
        // Same recursive search as in CloneSkinnedMesh: direct children first, then depth-first
        // into each child, root not matched.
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

    //-------------------------------------------------------------------------

    private BoneWeight TransferBoneWeights( BoneWeight sourceWeight, int sourceIndex )
    {
        // Only the indices are remapped and the weights are copied unchanged. An index that isn't
        // in the source's table throws KeyNotFoundException.
        BoneWeight targetWeight = new BoneWeight()
        {
            boneIndex0 = m_boneLookUp[sourceIndex][sourceWeight.boneIndex0],
            boneIndex1 = m_boneLookUp[sourceIndex][sourceWeight.boneIndex1],
            boneIndex2 = m_boneLookUp[sourceIndex][sourceWeight.boneIndex2],
            boneIndex3 = m_boneLookUp[sourceIndex][sourceWeight.boneIndex3],

            weight0 = sourceWeight.weight0,
            weight1 = sourceWeight.weight1,
            weight2 = sourceWeight.weight2,
            weight3 = sourceWeight.weight3
        };

        return targetWeight;
    }
}
