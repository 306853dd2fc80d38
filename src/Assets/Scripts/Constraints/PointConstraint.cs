/*
 * Makes this object follow a driver transform's position in every LateUpdate, either exactly or at
 * the offset it had when Start finished. If no driver is assigned but a name is, Start looks the
 * object up by name once per frame until it exists, and only then captures the offset.
 */
using UnityEngine;
using System.Collections;

public class PointConstraint : MonoBehaviour
{
	#region Fields

	#region Inspector

	[SerializeField]
	private Transform m_driver;

	[SerializeField]
	private string m_driverName;

	[SerializeField]
	private bool m_keepInitialOffset;

	#endregion

	private Vector3 m_offset;

	#endregion

	#region Methods
	private IEnumerator Start()
	{
		if( m_driver == null && !string.IsNullOrEmpty( m_driverName ) )
		{
			// The loop has no limit; until a driver is found, LateUpdate does nothing because
			// m_driver is still null.
			while( m_driver == null )
			{
				yield return null;
				GameObject newDriver = GameObject.Find( m_driverName );
				if( newDriver != null )
				{
					m_driver = newDriver.transform;
				}
			}
		}

		if( m_keepInitialOffset && m_driver != null )
		{
			m_offset = transform.position - m_driver.position;
		}
		yield break;
	}

	private void LateUpdate()
	{
		if( m_driver != null )
		{
			if( m_keepInitialOffset )
			{
				transform.position = m_driver.position + m_offset;
			}
			else
			{
				transform.position = m_driver.position;
			}
		}
	}
	#endregion

}
