/*
 * Pressing O moves an index through m_objects and activates only the object at that index,
 * wrapping back to the first after the last.
 */
using UnityEngine;

public class ActivateObjectsInLoop : MonoBehaviour
{
	[SerializeField]
	private GameObject[] m_objects;
	private int current;

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.O))
		{
			Cycle ();
		}
	}

	private void Cycle()
	{
		// The index is incremented before use, so with current starting at 0 the first press shows
		// the second object, or the first if there is only one.
		current++;
		if(current >= m_objects.Length)
		{
			current = 0;
		}
		for (int i = 0; i < m_objects.Length; i++) 
		{
			m_objects[i].SetActive(i == current);
		}
		Ray r = new Ray ();
		RaycastHit[] hits = new RaycastHit[1];
		Physics.RaycastNonAlloc (r, hits);
	}
}
