/*
 * Merges the meshes of several skinned mesh renderers into one new skinned mesh renderer, placed
 * under this object and driven by bones found by name in this object's own hierarchy. Start runs
 * the merge once. The merge first builds one bone map per source with CreateBoneList and stores
 * them in m_boneLookUp. Only then does it copy vertex data, so TransferBoneWeights can turn each
 * source's bone indices into indices of the merged bone array.
 */
using UnityEngine;
using System.Collections.Generic;

public class RiggedMeshCreatorTest : MonoBehaviour
{
    [SerializeField] private SkinnedMeshRenderer[] m_partMeshes;

    /// <summary>
    /// One dictionary per source, in the same order as the sources array, mapping that source's
    /// bone index to its slot in the merged bone and bind pose lists.
    /// </summary>
    private List<Dictionary<int, int>> m_boneLookUp;

    // Use this for initialization
    void Start () {
        // The merged object is created unparented, then placed under this transform with an
        // identity local pose so it sits exactly on this object.
        GameObject go = CreateMergedSkinnedMeshRenderer (m_partMeshes);
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
    }

    private GameObject CreateMergedSkinnedMeshRenderer(SkinnedMeshRenderer[] sources) {
        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();
        List<Vector2> uv = new List<Vector2>();
        List<Vector2> uv2 = new List<Vector2>();
        List<Vector3> normals = new List<Vector3>();
        List<Color> colors = new List<Color>();
        List<BoneWeight> boneWeights = new List<BoneWeight>();
        List<Matrix4x4> bindPoses = new List<Matrix4x4>();

        List<Transform> targetBones = new List<Transform> ();

        m_boneLookUp = new List<Dictionary<int, int>> ();

        for (int count = 0; count < sources.Length; count++) {
            // Every bone map is built before any vertex is copied, because TransferBoneWeights
            // reads m_boneLookUp by source index.
            Dictionary<int, int> boneIndexTransfer = CreateBoneList (sources [count].bones, sources [count].sharedMesh.bindposes, ref targetBones, ref bindPoses);
            m_boneLookUp.Add (boneIndexTransfer);
        }

        bool uvAllocated = false;
        bool uv2Allocated = false;
        bool colorsAllocated = false;
        bool normalsAllocated = false;

        // An attribute goes into the merged mesh if at least one source has it. Sources without it
        // get zero-filled entries below, so every attribute array keeps one entry per merged
        // vertex.
        for (int count = 0; count < sources.Length; count++) {
            uvAllocated = uvAllocated || sources [count].sharedMesh.uv.Length > 0;
            uv2Allocated = uv2Allocated || sources [count].sharedMesh.uv2.Length > 0;
            colorsAllocated = colorsAllocated || sources [count].sharedMesh.colors.Length > 0;
            normalsAllocated = normalsAllocated || sources [count].sharedMesh.normals.Length > 0;
        }

        int triangleOffset = 0;

        for (int count = 0; count < sources.Length; count++) {
            Mesh m = sources [count].sharedMesh;

            vertices.AddRange (m.vertices);

            for (int b = 0; b < m.vertexCount; b++) {
                boneWeights.Add(TransferBoneWeights(m.boneWeights[b], count));
            }

            for(int t = 0; t < m.triangles.Length; t++) {
                // Indices are shifted by the number of vertices already appended; e.g. if source 0
                // has 100 vertices, index 5 of source 1 becomes 105.
                triangles.Add(m.triangles[t] + triangleOffset);
            }

            triangleOffset += m.vertexCount;

            if (uvAllocated) {
                if (m.uv.Length == m.vertexCount) {
                    uv.AddRange (m.uv);
                } else {
                    // A source whose uv count differs from its vertex count, including none at
                    // all, gets zeros instead of its data.
                    uv.AddRange (new Vector2[m.vertexCount]);
                }
            }

            if (uv2Allocated) {
                if (m.uv2.Length == m.vertexCount) {
                    uv2.AddRange (m.uv2);
                } else {
                    uv2.AddRange (new Vector2[m.vertexCount]);
                }
            }

            if (colorsAllocated) {
                if (m.colors.Length == m.vertexCount) {
                    colors.AddRange (m.colors);
                } else {
                    colors.AddRange (new Color[m.vertexCount]);
                }
            }

            if (normalsAllocated) {
                if (m.normals.Length == m.vertexCount) {
                    normals.AddRange (m.normals);
                } else {
                    normals.AddRange (new Vector3[m.vertexCount]);
                }
            }
        }

        Mesh mesh = new Mesh ();
        mesh.name = "MergedMesh";
        mesh.vertices = vertices.ToArray ();
        mesh.triangles = triangles.ToArray ();
        mesh.boneWeights = boneWeights.ToArray ();
        mesh.bindposes = bindPoses.ToArray ();

        if (colorsAllocated) {
            mesh.colors = colors.ToArray ();
        }

        if (normalsAllocated) {
            mesh.normals = normals.ToArray ();
        }

        if (uvAllocated) {
            mesh.uv = uv.ToArray ();
        }

        if (uv2Allocated) {
            mesh.uv2 = uv2.ToArray ();
        }

        mesh.Optimize ();
        mesh.RecalculateBounds ();
        // Normals are computed from the geometry only when no source had any. Otherwise the zero
        // normals padded in for sources without them are kept.
        if (!normalsAllocated) {
            mesh.RecalculateNormals ();
        }

        GameObject go = new GameObject ("mergedMesh");
        go.layer = gameObject.layer;

        SkinnedMeshRenderer target = go.AddComponent<SkinnedMeshRenderer> ();

        target.bones = targetBones.ToArray();
        // The root bone is found by name under this object using only the first source's root
        // bone. The material also comes from the first source only, so all parts render with one
        // material.
        target.rootBone = FindBoneByName(transform, sources[0].rootBone.name);
        target.sharedMesh = mesh;
        target.material = sources [0].sharedMaterial;

        target.localBounds = mesh.bounds;

        Animator anim = GetComponent<Animator> ();
        // Needs an Animator on this same object, else GetComponent returns null and this line
        // throws.
        anim.cullingMode = AnimatorCullingMode.AlwaysAnimate;

        return go;
    }

    /// <summary>
    /// Maps each input bone index to a slot in the merged lists, removing duplicates by bone name.
    /// A new name appends the transform of that name found under this object, plus the input bind
    /// pose. A repeated name reuses the earlier slot and drops this source's bind pose. Example:
    /// merged [Hips, Spine] with input [Spine, Head] gives {0→1, 1→2} and appends Head.
    /// </summary>
    private Dictionary<int, int> CreateBoneList (Transform[] inputBones, Matrix4x4[] inputBindPoses, ref List<Transform> targetBoneList, ref List<Matrix4x4> targetBindPoses) {
        Dictionary<int, int> indexTransfer = new Dictionary<int, int> ();

        for (int i = 0; i < inputBones.Length; i++) {
            int index = targetBoneList.FindIndex (t => t.name == inputBones[i].name);

            if (index < 0) {
                targetBoneList.Add (FindBoneByName(transform, inputBones[i].name));

                Debug.Log ("Found bone: " + inputBones [i].name, targetBoneList [targetBoneList.Count - 1]);

                targetBindPoses.Add (inputBindPoses [i]);
                index = targetBoneList.Count - 1;
            }

            indexTransfer.Add (i, index);
        }

        return indexTransfer;
    }

    /// <summary>
    /// Depth-first search: Transform.Find checks the direct children of root by name, then each
    /// child's subtree is searched in order. The root itself is never matched, and null means no
    /// descendant has that name.
    /// </summary>
    private Transform FindBoneByName(Transform root, string name) {
        Transform res = root.Find (name);

        if (res != null) {
            return res;
        }

        for (int i = 0; i < root.childCount; i++) {
            res = FindBoneByName (root.GetChild (i), name);

            if (res != null) {
                return res;
            }
        }

        return null;
    }

    /// <summary>
    /// Weights are copied unchanged and each of the four bone indices goes through the source's
    /// map. An index missing from that map makes the dictionary lookup throw KeyNotFoundException.
    /// </summary>
    private BoneWeight TransferBoneWeights(BoneWeight sourceWeight, int sourceIndex) {
        return new BoneWeight () {
            boneIndex0 = m_boneLookUp [sourceIndex] [sourceWeight.boneIndex0],
            boneIndex1 = m_boneLookUp [sourceIndex] [sourceWeight.boneIndex1],
            boneIndex2 = m_boneLookUp [sourceIndex] [sourceWeight.boneIndex2],
            boneIndex3 = m_boneLookUp [sourceIndex] [sourceWeight.boneIndex3],
            weight0 = sourceWeight.weight0,
            weight1 = sourceWeight.weight1,
            weight2 = sourceWeight.weight2,
            weight3 = sourceWeight.weight3
        };
    }

    void OnDrawGizmos() {
        // GetComponentInChildren checks this object before its children.
        SkinnedMeshRenderer smr = GetComponentInChildren<SkinnedMeshRenderer> ();

        if (smr == null) {
            return;
        }

        Bounds b = smr.bounds;

        Gizmos.color = Color.green;
        Gizmos.DrawWireCube (b.center, b.size);
    }
}
