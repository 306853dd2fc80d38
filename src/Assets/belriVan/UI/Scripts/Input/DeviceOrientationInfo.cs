/*
 * Lazily creates one hidden game object that polls the screen size every quarter second. It
 * reports the landscape state and an orientation-matched resolution through static properties. A
 * change in orientation updates both values and fires the ChangeDeviceOrientation event, which
 * also fires once during the first setup.
 */
using System.Collections;
using UnityEngine;

public class DeviceOrientationInfo : MonoBehaviour 
{
    static private DeviceOrientationInfo s_instance;
    static private DeviceOrientationInfo Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject go = new GameObject("DeviceOrientationManager");
                // Hidden from the hierarchy and left out of scene saving.
                go.hideFlags = HideFlags.HideAndDontSave;

                s_instance = go.AddComponent<DeviceOrientationInfo>();
                // s_instance is assigned before Initialize, so the isLandscape read inside
                // SetNewOrientation reuses this object instead of building a second one.
                s_instance.Initialize();
            }

            return s_instance;
        }
    }

    public static bool isLandscape
    {
        get{ return Instance.m_isLandscape; }
    }

    public static Vector2 screenResolution
    {
        get { return Instance.m_screenResolution; }
    }


    private bool m_initialized;

    private bool m_isLandscape;
    private Vector2 m_screenResolution;

    private WaitForSeconds m_waitForInterval;



    private void Initialize()
    {
        if (m_initialized)
        {
            return;
        }

        m_waitForInterval = new WaitForSeconds(0.25f);

        SetNewOrientation(CheckForLandscape());

        StartCoroutine(CheckOrientation());

        m_initialized = true;
    }


    private IEnumerator CheckOrientation()
    {
        while (true)
        {
            bool newOrientationIsLandscape = CheckForLandscape();

            if (m_isLandscape != newOrientationIsLandscape)
            {
                Console.LogMessage("Orientation change...", ConsoleCategory.Graphics);
                SetNewOrientation(newOrientationIsLandscape);
            }

            yield return m_waitForInterval;
        }
    }

    private bool CheckForLandscape()
    {
        // A square screen counts as portrait.
        return Screen.width > Screen.height;
    }

    private void SetNewOrientation(bool newIsLandscape)
    {
        m_isLandscape = newIsLandscape;

        int longestSide = Screen.width > Screen.height ? Screen.width : Screen.height;
        int shortestSide = Screen.width < Screen.height ? Screen.width : Screen.height;

        // Example: sides 1920 and 1080 give (1920, 1080) in landscape and (1080, 1920) in
        // portrait, whichever way Screen reports them.
        if (isLandscape)
        {
            m_screenResolution = new Vector2(longestSide, shortestSide);
        }
        else
        {
            m_screenResolution = new Vector2(shortestSide, longestSide);
        }

        EventManager.TriggerEvent(EventCollection.ChangeDeviceOrientation);
    }
}
