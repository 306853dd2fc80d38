/*
 * Builds five progress-bar rows from a template on first use and fills them from a vehicle's
 * normalized locomotion parameters.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleParameterMeter : MonoBehaviour
{
	#region inspector fields

	[SerializeField] private RectTransform m_rowPrefab;

	#endregion

	#region fields

	private ProgressBar m_meterSpeed;
	private ProgressBar m_meterAcceleration;
	private ProgressBar m_meterBrakes;
	private ProgressBar m_meterGrip;
	private ProgressBar m_meterHandling;

	private bool m_initialized;

	#endregion

	#region methods

	private void Initialize()
	{
		if (m_initialized)
			return;

		// The template is deactivated first, so clones start inactive until CreateRow sets them up
		// and activates them.
		m_rowPrefab.gameObject.SetActive(false);

		// Rows are appended under the template's parent in call order, which sets their display
		// order.
		m_meterSpeed = CreateRow("Speed");
		m_meterAcceleration = CreateRow("Acceleration");
		m_meterBrakes = CreateRow("Brakes");
		m_meterGrip = CreateRow("Grip");
		m_meterHandling = CreateRow("Handling");

		m_initialized = true;
	}

	private ProgressBar CreateRow(string titleLocaKey)
	{
		var row = Instantiate(m_rowPrefab);
		row.gameObject.name = titleLocaKey + "_meter";
		{
			row.GetComponentInChildren<LocalizedLabel>().SetID(titleLocaKey);
		}
		row.SetParent(m_rowPrefab.transform.parent, false);
		row.gameObject.SetActive(true);
		
		return row.GetComponent<ProgressBar>();
	}

	public void UpdateGraphics(VehicleParameter vp)
	{
		// Builds the rows on the first call only; later calls go straight to setting the values.
		Initialize();

		m_meterSpeed.SetValue(vp.NormalizedLocomotionParam.speed);
		m_meterAcceleration.SetValue(vp.NormalizedLocomotionParam.acceleration);
		m_meterBrakes.SetValue(vp.NormalizedLocomotionParam.braking);
		m_meterGrip.SetValue(vp.NormalizedLocomotionParam.grip);
		m_meterHandling.SetValue(vp.NormalizedLocomotionParam.handling);
	}

	#endregion
}
