/*
 * Unity extension helpers: a GetComponent overload that can add the component when missing, and a
 * depth-first search of a transform's descendants by name.
 */
using UnityEngine;

public static class Extensions {
	public static T GetComponent<T>(this GameObject target, bool createIfNotFound) where T : Component {
		if (target == null) {
			throw new System.NullReferenceException ("Target must not be null when calling GetComponent<T>.");
		}

		T returnComponent = target.GetComponent<T> ();

		if (returnComponent == null && createIfNotFound) {
			returnComponent = target.AddComponent<T> ();
		}

		return returnComponent;
	}

	public static Transform FindTransformByNameInHierarchy (this Transform root, string name) {
		Transform child = null;

		for (int i = 0; i < root.childCount; i++) {
			child = root.GetChild (i);
			if (child.name == name) {
				return child;
			}

			// continue search down the hierarchy
			Transform childResult = FindTransformByNameInHierarchy (child, name);
			if (childResult != null) {
				return childResult;
			}
		}
		// nothing found
		return null;
	}
}
