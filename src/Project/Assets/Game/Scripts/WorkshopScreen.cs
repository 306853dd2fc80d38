/*
 * Presents the player's vehicle next to the selected route's preview with a parts configuration
 * panel. Initialize creates the player instance and links the parts switcher to the meter and the
 * active vehicle parameters. While the screen is shown, the vehicle is moved back into place
 * whenever the player instance is updated.
 */
using UnityEngine;

public class WorkshopScreen : ScreenBase
{
	#region inspector fields

	[SerializeField] private UIAnim_Slide m_closeButton;
	[SerializeField] private UIAnim_Slide m_configPanel;

	#endregion

	#region methods

	protected override void Initialize()
	{
		m_closeButton.Initialize();
		m_configPanel.Initialize();
		PlayerManager.player.CreateOrUpdateInstance(false);
		CreateBikeConfigureGUI();
	}

	protected override void OnShow()
	{
		EventManager.AddListener(EventCollection.PlayerInstanceUpdated, SetPlayerPosition);
		PlayerManager.player.Show();
		SetPlayerPosition();

		GameTime.CallDelayed(() =>
		{
			m_configPanel.PopIn(0.5f);
		}, 1f);

		m_closeButton.PopIn(0.5f);
	}

	protected override float OnHide()
	{
		EventManager.RemoveListener(EventCollection.PlayerInstanceUpdated, SetPlayerPosition);
		m_configPanel.PopOut(0.5f);
		m_closeButton.PopOut(0.5f);
		return 0.51f;
	}

	private void SetPlayerPosition()
	{
		var trans = PlayerManager.player.playerTransform;
		// x uses the same route spacing as RoutePreview, offset by -0.78, so the vehicle stands by
		// the current route's preview.
		trans.position = new Vector3(RouteManager.currentRoute * ParameterCollection.MENU_ROUTE_PREVIEW_DISTANCE - 0.78f, ParameterCollection.MENU_WORKSHOP_HEIGHT + 3, -9.75f);
		trans.rotation = Quaternion.Euler(0, 210, 0);
	}

	private void CreateBikeConfigureGUI()
	{
		var partsSwitcher = GetComponentInChildren<PartsSwitcher>();
		var meter = GetComponentInChildren<VehicleParameterMeter>();
		var vehicleParams = PlayerManager.player.activeVehicleParams;
		partsSwitcher.Setup(meter, vehicleParams);
	}

	#endregion
}
