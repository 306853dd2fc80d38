/*
 * The main menu screen slides its workshop, settings and route arrow buttons in and out. While
 * shown, it keeps a route preview in step with the selected route.
 */
using UnityEngine;
using UnityEngine.Events;

public class MainMenuScreen : ScreenBase
{
	[SerializeField]
	private UIAnim_Slide m_workshopButton;
	[SerializeField]
	private UIAnim_Slide m_settingsButton;
	[SerializeField]
	private UIAnim_Slide m_arrow_L_Button;
	[SerializeField]
	private UIAnim_Slide m_arrow_R_Button;

    private RoutePreview m_routePreview;

    protected override void Initialize()
    {
		m_workshopButton.Initialize();
		m_settingsButton.Initialize();
		m_arrow_L_Button.Initialize();
		m_arrow_R_Button.Initialize();


		// The preview component is added at runtime rather than placed on the object.
		m_routePreview = gameObject.AddComponent<RoutePreview>();
        m_routePreview.Initialize();
    }

    protected override void OnShow()
    {
        EventManager.AddListener(EventCollection.RouteSelectionChanged, OnRouteChanged);
        m_routePreview.UpdateRoutePreview();

		// Buttons pop in half a second after the screen shows; the arrows use a shorter 0.4 s
		// tween.
		GameTime.CallDelayed(() =>
		{
			m_workshopButton.PopIn(0.5f);
			m_settingsButton.PopIn(0.5f);
			m_arrow_L_Button.PopIn(0.4f);
			m_arrow_R_Button.PopIn(0.4f);
		}, 0.5f);
    }

    protected override float OnHide()
    {
        EventManager.RemoveListener(EventCollection.RouteSelectionChanged, OnRouteChanged);
		m_workshopButton.PopOut(0.5f);
		m_settingsButton.PopOut(0.5f);
		m_arrow_L_Button.PopOut(0.4f);
		m_arrow_R_Button.PopOut(0.4f);

        // 0.51 s is just past the longest pop-out of 0.5 s.
        return 0.51f;
    }

    public void NextRoute()
    {
        RouteManager.SelectAdjacentRoute(1);
    }


    public void PreviousRoute()
    {
        RouteManager.SelectAdjacentRoute(-1);
    }

    private void OnRouteChanged()
    {
        m_routePreview.UpdateRoutePreview();
    }
}
