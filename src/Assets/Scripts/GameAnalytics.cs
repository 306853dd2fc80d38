/*
 * Sends gameplay analytics through Unity Analytics and its heatmap events, and starts Unity crash
 * reporting. Callers run Initialize once, then report track start, finish and crashes. They may
 * also start a coroutine that sends the player's position at a fixed track-time interval. Each
 * send fills a reused parameter dictionary keyed by the track name, and the AnalysisPoints methods
 * count how many data points each event produces for a given number of levels.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using Google2u;
using UnityEngine;
using UnityEngine.Analytics;

public class GameAnalytics : MonoBehaviour
{ 
    // Event types the analytics can send 

    private const string EVENT_BIKEPATH         = "bikePath";
    private const string EVENT_CRASH            = "bikeCrashed";
    private const string EVENT_TRACK_STARTED    = "levelStarted";
    private const string EVENT_TRACK_FINISHED   = "levelFinished";

    // Parameters being tracked in each event

    private const string PARAM_TRACK            = "level";
    private const string PARAM_TIME             = "time";
    private const string PARAM_CRASHREASON      = "reason";

    // Settings and options

    [SerializeField]
    private bool m_enableUnityAnalytics;
    [SerializeField]
    private bool m_enableUnityPerformance           = true;
    
    [SerializeField]
    private bool m_trackPlayerPosition;
    [SerializeField]
    private float m_trackPlayerPositionInterval     = 4;

    /// <summary>
    /// Set by Initialize so that repeated calls do nothing.
    /// </summary>
    private bool m_initialized;

    // Parameter tables for each of the different events for analytics 

    private Dictionary<string, object> m_trackDict  = new Dictionary<string, object>(1);
    private Dictionary<string, object> m_crashDict  = new Dictionary<string, object>(3);
    private Dictionary<string, object> m_completeDict = new Dictionary<string, object>(2);


    public void Initialize()
    {
        if (m_initialized)
            return;

        Console.LogMessage(m_enableUnityAnalytics ?
            "UnityAnalytics active!" :
            "UnityAnalytics included but script not enabled!");

        // Crash reporting starts with Version.FullVersion as the app version, regardless of the
        // analytics flag.
        if (m_enableUnityPerformance)

            UnityEngine.CrashLog.CrashReporting.Init(

                "YOUR_CRASH_REPORTING_PROJECT_ID",
                Version.FullVersion,
                string.Empty
            );

        else
            Console.LogWarning("UnityPerformance CrashReporting is diabled!");

        m_initialized = true;


    }

    private int AnalysisPointsForLevelCount(int levelCount)
    {
        // Example for 10 levels: start gives 10, finish gives 11, and crash gives 15 plus the
        // number of crash reasons.
        return AnalysisPointsOnCrash(levelCount) +
            AnalysisPointsOnTrackFinish(levelCount) +
            AnalysisPointsOnTrackStart(levelCount);
    }

    public void OnCrash()
    {
        m_crashDict[PARAM_TRACK] = GetCurrentTrackIDString();
        // The dictionary is filled and logged even when analytics is off; only the heatmap send
        // depends on the flag.
        m_crashDict[PARAM_CRASHREASON] = PlayerManager.player.locomotion.LastCrashReason.ToString();

        Console.LogDebug("Logging crash (heatmap) -> " + m_crashDict[PARAM_CRASHREASON]);

        if (m_enableUnityAnalytics)
        {
            UnityAnalyticsHeatmap.HeatmapEvent.Send(
                EVENT_CRASH,
                PlayerManager.player.locomotion.LastCrashPosition,
                GameTime.trackTime,
                PlayerManager.player.playerTransform.eulerAngles.y,
                m_crashDict
            );
        }
    }

    private int AnalysisPointsOnCrash(int levelCount)
    {
        int analysisPoints = 0;
        analysisPoints += levelCount;                                               // LEVEL LIST
        // An enum's public fields include its underlying value field, so subtracting one leaves
        // the number of named crash reasons.
        analysisPoints += typeof(CrashReason).GetFields().Length - 1;               // CRASHE REASONS LIST
        analysisPoints += 3;                                                        // HEATMAP VECTOR3 FOR POSITION + TIME + ROTATION
        analysisPoints += 1;                                                        // HEATMAP EVENTCOUNT FOR HEAT MAP
        analysisPoints += 1;                                                        // HEATMAP EVENT
        return analysisPoints;
    }

    public void OnTrackStart()
    {
        if (!m_enableUnityAnalytics)
            return;

        m_trackDict[PARAM_TRACK] = GetCurrentTrackIDString();

        // Skipped entirely when analytics is disabled.
        Analytics.CustomEvent(EVENT_TRACK_STARTED, m_trackDict);
    }

    private int AnalysisPointsOnTrackStart(int levelCount)
    {
        int analysisPoints = 0;
        analysisPoints += levelCount;        // LEVEL LIST
        return analysisPoints;
    }


    public void OnTrackFinish()
    {
        if (!m_enableUnityAnalytics)
            return;

        m_completeDict[PARAM_TRACK] = GetCurrentTrackIDString();
        // The finish time is the track time at the moment of the call.
        m_completeDict[PARAM_TIME] = GameTime.trackTime;

        Analytics.CustomEvent(EVENT_TRACK_FINISHED, m_completeDict);
    }

    private int AnalysisPointsOnTrackFinish(int levelCount)
    {
        int analysisPoints = 0;
        analysisPoints += levelCount;       // LEVEL LIST
        analysisPoints += 1;                // RACE TIME LIST
        return analysisPoints;
    }

    public void StartTrackingPosition()
    {
        // Does nothing unless position tracking is enabled; the coroutine then runs until play
        // stops.
        if (m_trackPlayerPosition)
            StartCoroutine("TrackPlayerPath");
    }

    private IEnumerator TrackPlayerPath()
    {
        // The loop exits when GameTime.playing is false at the check after a send; each send also
        // requires analytics to be enabled.
        while (GameTime.playing)
        {
            // The deadline is measured in track time, so the wait lasts longer while track time is
            // not advancing.
            float next = GameTime.trackTime + m_trackPlayerPositionInterval;

            while (GameTime.trackTime < next)
                yield return null;

            SendPlayerPosition();
            yield return null;
        }
    }

    private void SendPlayerPosition()
    {
        if (!m_enableUnityAnalytics)
            return;

        m_trackDict[PARAM_TRACK] = GetCurrentTrackIDString();

        UnityAnalyticsHeatmap.HeatmapEvent.Send(
            EVENT_BIKEPATH,
            PlayerManager.player.playerTransform.position,
            GameTime.trackTime,
            PlayerManager.player.playerTransform.eulerAngles.y,
            m_trackDict            
        );
    }

    private string GetCurrentTrackIDString()
    {
        // A track named Canyon yields tCanyon.
        return "t" + PlayManager.track.name;
    }
}
