/*
 * Keeps one instantiated preview object per route, laid out along the world x axis, and exposes
 * the selected route's preview through a static accessor. Initialize must run first: it stores the
 * single instance and subscribes LoadAll to the end of the menu intro transition. After that,
 * LoadAll and UnloadAll hand over to each other through events. Previews are built when the menu
 * appears, destroyed on entering play mode and rebuilt on quitting it.
 */
using UnityEngine;

public class RoutePreview : MonoBehaviour
{
    #region statics

    private static RoutePreview s_instance;

    #endregion

    #region fields

    private GameObject[] m_routePreviews;

    private int m_scrollTargetIndex; // the index which is going to be scrolled to

    #endregion

    #region accessors

    public static GameObject CurrentPreview
    {
        // Reads the array entry for the last index set by UpdateRoutePreview; the entry is null
        // while UnloadAll has the previews destroyed.
        get { return s_instance.m_routePreviews[s_instance.m_scrollTargetIndex]; }
    }

    #endregion

    #region methods

    /// <summary>
    /// make sure this is called after routes got loaded
    /// </summary>
    public void Initialize()
    {
        s_instance = this;
        m_routePreviews = null;

        EventManager.AddListener(EventCollection.MainMenu_IntroTranstitionFinished, LoadAll);
    }

    public void UpdateRoutePreview()
    {
        if (m_routePreviews == null)
        {
            // The array is allocated at the first call and sized from RouteManager.routeCount at
            // that moment; LoadAll and UnloadAll index into this same array.
            m_routePreviews = new GameObject[RouteManager.routeCount];
        }

        m_scrollTargetIndex = RouteManager.currentRoute;
        LoadAndActivateRoutePreview(m_scrollTargetIndex);

        CameraManager.menuCamera.ScrollToPreview(m_scrollTargetIndex);
    }

    private void LoadAll()
    {
        for (int i = 0; i < RouteManager.routeCount; i++)
        {
            LoadAndActivateRoutePreview(i);
        }

        // Removing from both events covers both ways LoadAll gets called: first the intro
        // transition, later quitting play mode.
        EventManager.RemoveListener(EventCollection.MainMenu_IntroTranstitionFinished, LoadAll);
        EventManager.RemoveListener(EventCollection.Input_QuitPlayMode, LoadAll);
        EventManager.AddListener(EventCollection.EnterPlayMode, UnloadAll);
    }

    private void UnloadAll()
    {
        for (int i = 0; i < RouteManager.routeCount; i++)
        {
            UnloadRoutePreview(i);
        }

        EventManager.RemoveListener(EventCollection.EnterPlayMode, UnloadAll);
        EventManager.AddListener(EventCollection.Input_QuitPlayMode, LoadAll);
    }

    /// <summary>
    /// activate region if it has already be initialized
    /// </summary>
    private void LoadAndActivateRoutePreview(int index)
    {
        var routePreview = m_routePreviews[index];
        if (routePreview == null)
        {
            GameObject prefab = null;
            RouteManager.GetPreviewPrefab(index, out prefab);

            if (prefab == null)
            {
                throw new System.NullReferenceException("A route has no preview prefab defined (index=" + index + ")");
            }

            routePreview = Instantiate(prefab);
            // Each preview sits at index times the preview spacing along x, e.g. index 3 lands at
            // 3 × MENU_ROUTE_PREVIEW_DISTANCE.
            routePreview.transform.position = new Vector3(index * ParameterCollection.MENU_ROUTE_PREVIEW_DISTANCE, 0, 0);
            m_routePreviews[index] = routePreview;
        }
        else
        {
            routePreview.SetActive(true);
        }
    }

    private void UnloadRoutePreview(int index)
    {
        Destroy(m_routePreviews[index]);
        m_routePreviews[index] = null;
    }

    #endregion
}
