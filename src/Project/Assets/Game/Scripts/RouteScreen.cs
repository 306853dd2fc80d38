/*
 * Shows clickable markers over the section points of the selected route's preview, each placed at
 * that point's projected viewport position. OnShow waits 0.7 s before building the markers, which
 * then appear one after another. OnHide pops them out and moves them into a pool that CreatePoint
 * draws from before instantiating. Clicking a marker selects that route section and raises
 * OnTrackSectionClicked.
 */
using System.Collections.Generic;
using UnityEngine;
using Tween;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RouteScreen : ScreenBase
{
    [SerializeField] GameObject m_sectionPointPrefab;
    [SerializeField] private UIAnim_Slide m_closeButton;

    private List<GameObject> m_sectionPoints;
    private List<GameObject> m_sectionPointsPool;

    protected override void Initialize()
    {
        m_closeButton.Initialize();
        // The prefab stays as an inactive template; CreatePoint activates each copy.
        m_sectionPointPrefab.SetActive(false);
    }

    protected override void OnShow()
    {
        GameTime.CallDelayed(CreateSectionPoints, 0.7f);
        m_closeButton.PopIn(0.5f);
    }

    protected override float OnHide()
    {
        if (m_sectionPoints != null)
        {
            for (int i = 0; i < m_sectionPoints.Count; i++)
            {
                m_sectionPoints[i].GetComponent<UIAnim_Scale>().PopOut(0.1f);
            }
            m_sectionPointsPool.AddRange(m_sectionPoints);
            m_sectionPoints.Clear();
        }

        m_closeButton.PopOut(0.5f);

        return 0.51f;
    }

    private void CreateSectionPoints()
    {
        // isActive is set by ScreenBase after OnShow; it is false if the screen was hidden during
        // the 0.7 s wait, and then nothing is built.
        if (!isActive)
            return;

        var route = RoutePreview.CurrentPreview;
        var createPoints = new List<PreviewSectionPoint>(route.GetComponentsInChildren<PreviewSectionPoint>());

        if (m_sectionPoints == null)
        {
            m_sectionPoints = new List<GameObject>(createPoints.Count);
        }
        if (m_sectionPointsPool == null)
        {
            m_sectionPointsPool = new List<GameObject>(createPoints.Count);
        }

        // Sorting by route_index makes the markers appear in section order.
        createPoints.Sort((x, y) => { return x.route_index.CompareTo(y.route_index); });

        for (int i = 0; i < createPoints.Count; i++)
        {
            // psp is declared inside the loop, so each delayed call captures its own point; three
            // points pop in at 0, 0.1 and 0.2 s.
            var psp = createPoints[i];
            GameTime.CallDelayed(() => CreatePoint(psp), i * 0.1f);
        }
    }

    private void CreatePoint(PreviewSectionPoint psp)
    {
        if (!isActive || psp == null || psp.transform == null)
            return;

        GameObject go = null;
        if (m_sectionPointsPool.Count == 0)
        {
            go = Instantiate(m_sectionPointPrefab);
            go.transform.SetParent(transform, false);
        }
        else
        {
            go = m_sectionPointsPool[0];
            m_sectionPointsPool.RemoveAt(0);
        }
        go.SetActive(true);

        var viewportPos = CameraManager.menuCamera.camera.WorldToViewportPoint(psp.transform.position);
        var rect = (RectTransform)go.transform;
        // Viewport coordinates run 0–1 like anchors, so setting both anchors to them pins the
        // marker over the world point.
        rect.anchorMin = viewportPos;
        rect.anchorMax = viewportPos;
        rect.localScale = Vector3.zero;
        go.GetComponent<UIAnim_Scale>(true).PopIn(0.5f);

        var button = go.GetComponent<Button>();
        // Pooled markers keep their old click handler, so it is cleared before adding the one for
        // this point.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            int index = psp.route_index;
            // Clamps to the last section: with 5 sections, a route_index of 7 selects index 4.
            if (index >= RouteManager.currentRouteSectionCount)
            {
                index = RouteManager.currentRouteSectionCount - 1;
                Debug.LogWarning("Invalid section index -> too many section points in route prefab?");
            }

            RouteManager.SelectRouteSection(index);
            EventManager.TriggerEvent(EventCollection.OnTrackSectionClicked);
        });

        m_sectionPoints.Add(go);
    }
}
