/*
 * Keeps the Route assets found in Resources, the index of the selected route, the index of the
 * current section within that route and a cache of route preview prefabs. Selecting a route resets
 * the section to 0 and raises RouteSelectionChanged. PlayManager reads the current section's scene
 * name through this manager and advances with ContinueToNextSection. Route indices follow the
 * order in which Resources.LoadAll returned the assets.
 */
#pragma warning disable 0649

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Management of routes, current route and current section
/// </summary>
public class RouteManager : Manager<RouteManager>
{
    //data
    private List<Route> m_routes;

    /// <summary>
    /// Preview prefabs keyed by route index, filled on first request.
    /// </summary>
    private Dictionary<int, GameObject> m_previewPrefabs;

    /// <summary>
    /// Both indices are -1 until Initialize sets the route to 0. The section stays -1 until
    /// SelectRouteSection or a route selection sets it.
    /// </summary>
    private int m_currentRoute = -1;
    private int m_currentSection = -1;

    //interface
    public static int currentRoute{ get { return Instance.m_currentRoute; } }
    public static int routeCount { get { return Instance.m_routes.Count; } }
    /// <summary>
    /// Uses the current route index without a range check.
    /// </summary>
    public static int currentRouteSectionCount {  get { return Instance.m_routes[Instance.m_currentRoute].sectionCount; } }

    /// <returns>True if next section is available on route, otherwise false.</returns>
    public static bool ContinueToNextSection()
    {
        return Instance.NextSection();
    }

    /// <summary>
    /// Scene name associated with current route and current section.
    /// </summary>
    public static string GetCurrentSectionScene()
    {
        var route = Instance.m_routes[Instance.m_currentRoute];
        return route.GetSectionSceneName(Instance.m_currentSection);
    }

    public static void GetPreviewPrefab(int index, out GameObject prefab)
    {
        prefab = Instance.GetOrLoadPreviewPrefab(index);
    }

    public static void SelectAdjacentRoute(int offset)
    {
        Instance.SelectAsCurrentRoute(GetRouteIndexWithOffset(offset));
    }

    /// <summary>
    /// Wraps by one count only. For example, with 4 routes, current 0 and offset -1 give 3, and
    /// current 3 with offset +1 gives 0. Results are in range only while the offset lies within
    /// ±count.
    /// </summary>
    public static int GetRouteIndexWithOffset(int indexOffset)
    {
        int current = Instance.m_currentRoute;
        int count = routeCount;
        int ret = current + indexOffset;

        //simple wrap of range
        if (ret < 0) { ret += count; }
        if (ret >= count) { ret -= count; }

        return ret;
    }

    /// <summary>
    /// Sets the section without checking it or raising an event; Route.GetSectionSceneName checks
    /// the index later.
    /// </summary>
    public static void SelectRouteSection(int sectionIndex)
    {
        Instance.m_currentSection = sectionIndex;
    }

    //MANAGER INTERFACE ------------------------------------------
    protected override void Initialize()
    {
        LoadRoutes();
        // Capacity equals the route count, since at most one preview is cached per route.
        m_previewPrefabs = new Dictionary<int, GameObject>(m_routes.Count);

        m_currentRoute = 0;
    }
    //--------------------------------------------------------------

    //INTERNAL
    private void SelectAsCurrentRoute(int index)
    {
        m_currentRoute = index;
        m_currentSection = 0;

        EventManager.TriggerEvent(EventCollection.RouteSelectionChanged);
    }
    private void LoadRoutes()
    {
        m_routes = new List<Route>();
        m_routes.AddRange(Resources.LoadAll<Route>(ResourceCollection.Routes.All));
    }

    private bool NextSection()
    {
        m_currentSection++;
        // Increments before comparing. For example, with 3 sections and current 2 the index
        // becomes 3 and false is returned; the index stays past the end.
        return m_currentSection < m_routes[m_currentRoute].sectionCount;
    }

    private GameObject GetOrLoadPreviewPrefab(int index)
    {
        GameObject ret = null;

        // Only successful loads are cached, so a missing preview throws again on every request.
        if (!m_previewPrefabs.TryGetValue(index, out ret))
        {
            ret = Resources.Load<GameObject>(ResourceCollection.Routes.Preview(m_routes[index].name));

            if (ret == null)
            {
                throw new System.Exception("Failed to get preview for '" + m_routes[index].name + "'. Every route needs a preview-prefab with the same name next to it.");
            }

            m_previewPrefabs.Add(index, ret);
        }

        return ret;
    }
}
