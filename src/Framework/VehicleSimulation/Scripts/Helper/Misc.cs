using UnityEngine;
using System.Collections.Generic;

namespace Helper {
	public class Misc {

		/// <summary>
		/// Finds all <see cref="GameObject"/>s with given layer.
		/// </summary>
		/// <returns>All found objects stored in a <seealso cref="List{GameObject}"/>.</returns>
		/// <param name="layer">Layer index to filter gameObjects.</param>
		public static List<GameObject> FindGameObjectsWithLayer (int layer) {
			// FindObjectsOfType returns only active objects, so inactive ones on the layer are not
			// listed. It scans the whole scene on every call.
			GameObject[] allObjects = Component.FindObjectsOfType<GameObject> ();
			List<GameObject> foundGameObjects = new List<GameObject> ();

			for (int i = 0; i < allObjects.Length; i++) {
				if (allObjects [i].layer == layer) {
					foundGameObjects.Add (allObjects [i]);
				}
			}

			return foundGameObjects;
		}
	}
} // namespace: Helper
