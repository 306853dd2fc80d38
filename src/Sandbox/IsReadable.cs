/*
 * Every frame, logs the name of the shared mesh and whether its data is readable from script.
 */
using UnityEngine;

public class IsReadable : MonoBehaviour
{
	void Update()
	{
		var mesh = GetComponent<MeshFilter>().sharedMesh;
		Debug.Log(mesh.name + " isReadable: " + mesh.isReadable);
	}
}
