/*
 * Makes this object follow a driver transform in each LateUpdate. Position is copied directly or
 * kept at a stored offset. Rotation is copied whole or rebuilt from the selected Euler axes. The
 * driver comes from the inspector or SetDriver; if unset but a name is given, Start looks it up by
 * name.
 */
using System.Collections;
using UnityEngine;

public class ParentConstraint : MonoBehaviour {

	[SerializeField]
	private Transform m_driver;
	[SerializeField]
	private string m_driverName;
	[SerializeField]
	private bool m_keepInitialOffset = false;
	[SerializeField]
	private bool m_transferRotX = false;
	[SerializeField]
	private bool m_transferRotY = false;
	[SerializeField]
	private bool m_transferRotZ = false;

	private Vector3 m_posOffset;

	public Transform Driver {
		get {
			return m_driver;
		}
	}

	public void SetDriver (Transform driver) {
		SetDriver (driver, m_keepInitialOffset, m_transferRotX, m_transferRotY, m_transferRotZ);
	}

	public void SetDriver (Transform driver, bool keepCurrentOffset, bool rotationX, bool rotationY, bool rotationZ) {
		m_keepInitialOffset = keepCurrentOffset;
		m_transferRotX = rotationX;
		m_transferRotY = rotationY;
		m_transferRotZ = rotationZ;

		m_driver = driver;

		// The offset is captured at assignment time and needs a non-null driver here.
		if (m_keepInitialOffset) {
			m_posOffset = transform.position - m_driver.position;
		}
	}

	/// <summary>
	/// Waits a frame before each GameObject.Find, retrying every frame; while no object has that
	/// name the coroutine keeps running.
	/// </summary>
	IEnumerator Start () {
		if (m_driver == null && !string.IsNullOrEmpty (m_driverName)) {
			while (m_driver == null) {
			yield return null;
				GameObject newDriver = GameObject.Find (m_driverName);
				if (newDriver != null) {
					m_driver = newDriver.transform;
				}
			}
		}

		if (m_keepInitialOffset && m_driver != null) {
			m_posOffset = transform.position - m_driver.position;
		}
	}

	void LateUpdate () {
		if (m_driver != null) {
			if (m_keepInitialOffset) {
				transform.position = m_driver.position + m_posOffset;
			}
			else {
				transform.position = m_driver.position;
			}

			if (m_transferRotX && m_transferRotY && m_transferRotZ) {
				transform.rotation = m_driver.rotation;
			}
			else {
				// Example: only Y enabled and driver angles (10, 90, 5) give rotation (0, 90, 0);
				// untransferred axes become 0 rather than keeping this object's own values.
				Vector3 eulerAngles = m_driver.eulerAngles;
				transform.rotation =  Quaternion.Euler (
					(m_transferRotX ? eulerAngles.x : 0),
					(m_transferRotY ? eulerAngles.y : 0),
					(m_transferRotZ ? eulerAngles.z : 0));
			}
		}
	}
}
