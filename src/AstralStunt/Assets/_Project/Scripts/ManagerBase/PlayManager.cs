/*
 * Runs a play session as a chain of event handlers. EnterPlayMode starts the session. Each run
 * then loads the current route section additively, places the player on the track start and waits
 * for OnRun before timing starts. A crash or a finish stops the run and waits for OnContinue,
 * which either restarts the same section or moves on to the next one. Each handler adds and
 * removes listeners so only the events valid in the current state are handled. Ending the session
 * hides the screens and unloads the section at the end of the frame, then listens for
 * EnterPlayMode again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using PelneviaIndustries;

/// <summary>
/// Manages and organizes all aspects of a track run from initialisation to finish, including loading/unloading scenes, and setting up the track & player.
/// </summary>
public class PlayManager : Manager<PlayManager>
{
    /// <summary>
    /// Track component of the loaded section; other code reads it through the static track
    /// property.
    /// </summary>
    private Track m_track;
    private PlayScreen m_playScreen;
    /// <summary>
    /// Section scene loaded additively; it is set back to a default Scene after unloading.
    /// </summary>
    private Scene m_loadedSectionScene;
    /// <summary>
    /// True only from Run until the crash or finish that ends the run; Crash and FinishSection
    /// ignore their events while it is false.
    /// </summary>
    private bool m_running;
    /// <summary>
    /// Lets LoadSection notice that the session ended while a scene was still loading.
    /// </summary>
    private bool m_inSession;

    public static Track track { get { return Instance.m_track; } }

    //MANAGER INTERFACE ------------------------------------------
    protected override void Initialize()
    {
        // StartPlaySession removes this listener and EndPlaySessionAtEndOfFrame adds it back, so a
        // second EnterPlayMode during a session starts nothing.
        EventManager.AddListener(EventCollection.EnterPlayMode, StartPlaySession);
        m_running = false;
    }
    //--------------------------------------------------------------

    //GENERAL HANDLING
    private void StartPlaySession()
    {
        EventManager.RemoveListener(EventCollection.EnterPlayMode, StartPlaySession);
        m_track = null;
        m_inSession = true;

        // Creates or updates the player instance, including the ragdoll, before the first section
        // loads.
        PlayerManager.InitializePlayMode();
        PrepareRun();

        // These three listeners are added once per session and removed only in EndPlaySession.
        EventManager.AddListener(EventCollection.ExitPlayMode, EndPlaySession);
        EventManager.AddListener(EventCollection.OnPhysicalCrash, Crash);
        EventManager.AddListener(EventCollection.OnFinishSection, FinishSection);
    }
    private void EndPlaySession()
    {
        // Removes every listener the session handlers may have added, whichever state the session
        // is in when it ends.
        EventManager.RemoveListener(EventCollection.ExitPlayMode, EndPlaySession);
        EventManager.RemoveListener(EventCollection.Input_Pause, OnPause);
        EventManager.RemoveListener(EventCollection.Input_ResumeFromPause, OnResumeFromPause);
        EventManager.RemoveListener(EventCollection.Input_RestartSection, PrepareRun);
        EventManager.RemoveListener(EventCollection.OnRun, Run);
        EventManager.RemoveListener(EventCollection.OnPhysicalCrash, Crash);
        EventManager.RemoveListener(EventCollection.OnFinishSection, FinishSection);
        EventManager.RemoveListener(EventCollection.OnContinue, PrepareRun);
        EventManager.RemoveListener(EventCollection.OnContinue, ContinueOnRoute);
        m_inSession = false;

        ScreenBase.Hide<PlayScreen>();
        ScreenBase.Hide<PauseScreen>();

        StopCoroutine("UpdateTimer");
        // The rest is deferred so code running later in this frame still finds the player and the
        // section.
        StartCoroutine(EndPlaySessionAtEndOfFrame());
    }
    private IEnumerator EndPlaySessionAtEndOfFrame()
    {
        // Game time is paused at once so nothing advances during the rest of the frame.
        GameTime.Pause();
        //End session at the end of the frame after we e.g. obtained player position.
        //Fixes prob of post profiler seeing gameObj destroy on player wherever the fuck he is.
        yield return new WaitForEndOfFrame();

        UnloadSection();
        PlayerManager.EndPlayMode();

        // Only here, after the section and player mode are torn down, can a new session start.
        EventManager.AddListener(EventCollection.EnterPlayMode, StartPlaySession);
    }

    //TRACK MANAGEMENT
    private void PrepareRun()
    {
        // PrepareRun is reached from session start, continue after a crash, continuing along the
        // route and restart from the pause screen, so it clears the listeners any of those states
        // may have left.
        EventManager.RemoveListener(EventCollection.OnContinue, PrepareRun);
        EventManager.RemoveListener(EventCollection.Input_ResumeFromPause, OnResumeFromPause);
        EventManager.RemoveListener(EventCollection.Input_RestartSection, PrepareRun);

        // Removing before adding keeps a single pause listener even when one is still registered,
        // e.g. on continue after a crash.
        EventManager.RemoveListener(EventCollection.Input_Pause, OnPause);
        EventManager.AddListener(EventCollection.Input_Pause, OnPause);

        m_running = false;
        // The coroutine runs on the singleton instance and ends in OnTrackLoaded.
        Instance.StartCoroutine(Instance.LoadSection());
    }
    private IEnumerator LoadSection()
    {
        if (!Game.IsEditorTestMode)
        {
            string sceneName = RouteManager.GetCurrentSectionScene();

            // Restarting the same section, e.g. continue after a crash, reuses the loaded scene
            // and m_track; only a different section scene is unloaded and loaded.
            if (m_loadedSectionScene.name != sceneName)
            {
                //wait one frame to stay responsive
                yield return null;

                PlayerManager.player.Hide();

                UnloadSection();

                //wait another frame for unity to proceed with destroying
                yield return null;

                AsyncOperation loadingOp = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
                yield return loadingOp;

                Resources.UnloadUnusedAssets();

                m_loadedSectionScene = SceneManager.GetSceneByName(sceneName);
                // Requires the Track component to sit on the first root object of the section
                // scene.
                m_track = m_loadedSectionScene.GetRootGameObjects()[0].GetComponent<Track>();
            }
        }
        else
        {
            // In editor test mode the section is already open, so the track is searched in the
            // loaded scenes and nothing is loaded by route.
            m_track = FindObjectOfType<Track>();
        }

        //the session ended while the section loaded
        if (!m_inSession)
        {
            // If the session ended during loading, the end-of-session unload ran before this scene
            // was stored, so the newly loaded scene is unloaded here instead.
            UnloadSection();
            yield break;
        }

        OnTrackLoaded();
    }
    private void UnloadSection()
    {
        // Only a loaded scene with a build index above 0 is unloaded, so the scene at build index
        // 0 is never unloaded here.
        if (m_loadedSectionScene.buildIndex > 0 && m_loadedSectionScene.isLoaded)
        {
            SceneManager.UnloadScene(m_loadedSectionScene.buildIndex);
        }

        m_loadedSectionScene = new Scene();
    }
    private void OnTrackLoaded()
    {
        // The track is initialised and reset and the player shown before SetToTransform places the
        // player and calls locomotion.Run. The camera is aimed afterwards, and time restarts from
        // zero with tracking not yet started.
        m_track.Initialize();

        PlayerManager.player.Show();

        m_playScreen = ScreenBase.CreateOrShow<PlayScreen>(false);
        ScreenBase.Hide<PauseScreen>();

        m_track.ResetTrack();

        PlayerManager.SetToTransform(m_track.StartTransform);

        CameraManager.playCamera.SetTarget(PlayerManager.player.playerTransform);
        CameraManager.playCamera.SetRotation(m_track.trackRotation);

        GameTime.Play();
        GameTime.ResetTimeTracking();

        // Run removes this listener, so tracking starts only on the first OnRun after ReadyToRun.
        EventManager.AddListener(EventCollection.OnRun, Run);
        EventManager.TriggerEvent(EventCollection.ReadyToRun);
    }
    private void Run()
    {
        EventManager.RemoveListener(EventCollection.OnRun, Run);
        m_running = true;
        GameTime.TimeTrackingStart();
    }
    private void Crash()
    {
        // Crashes while not running, e.g. before OnRun or after a finish, are ignored.
        if (m_running)
        {
            EventManager.TriggerEvent(EventCollection.OnCrashEndingRun);
            StopRun();

            // The section index is unchanged, so continue after a crash restarts the same section.
            EventManager.AddListener(EventCollection.OnContinue, PrepareRun);
        }
    }
    private void StopRun()
    {
        m_running = false;
        GameTime.TimeTrackingStop();
        EventManager.TriggerEvent(EventCollection.OnEndRun);
    }
    private void FinishSection()
    {
        // Stops a second finish, or a finish before OnRun, from stopping the run and saving again.
        if (!m_running) { return; }

        PlayerManager.player.locomotion.OnFinish();
        StopRun();

        //We only save this parameter, the rest is managed via savegame data
        if (SaveManager.Tracks.GetCurrentSectionParameter().AddNewBestTimeIfFaster(GameTime.trackTime))
        {
            // Saves only when the time beats the stored best. For example, with a best of 42.0 a
            // time of 40.5 is saved, while 43.0 saves nothing.
            SaveManager.Tracks.SaveCurrentSectionParameter();
        }

        // After a finish, continue moves along the route instead of restarting the section.
        EventManager.AddListener(EventCollection.OnContinue, ContinueOnRoute);
    }

    private void ContinueOnRoute()
    {
        EventManager.RemoveListener(EventCollection.OnContinue, ContinueOnRoute);

        // Returns false once the section index passes the last section of the route, and play mode
        // is then quit.
        if (RouteManager.ContinueToNextSection())
        {
            PrepareRun();
        }
        else
        {
            EventManager.TriggerEvent(EventCollection.Input_QuitPlayMode);
        }
    }

    //PAUSING
    private void OnPause()
    {
        // While paused only resume and restart are handled. Restart goes straight to PrepareRun,
        // so time stays paused until OnTrackLoaded plays it again.
        EventManager.RemoveListener(EventCollection.Input_Pause, OnPause);
        EventManager.AddListener(EventCollection.Input_ResumeFromPause, OnResumeFromPause);
        EventManager.AddListener(EventCollection.Input_RestartSection, PrepareRun);

        GameTime.Pause();

        ScreenBase.CreateOrShow<PauseScreen>(true);
        ScreenBase.Hide<PlayScreen>();
    }
    private void OnResumeFromPause()
    {
        EventManager.RemoveListener(EventCollection.Input_ResumeFromPause, OnResumeFromPause);
        EventManager.RemoveListener(EventCollection.Input_RestartSection, PrepareRun);

        // Restores the single pause listener of the running state.
        EventManager.AddListener(EventCollection.Input_Pause, OnPause);

        GameTime.Play();

        m_playScreen = ScreenBase.CreateOrShow<PlayScreen>(false);
        ScreenBase.Hide<PauseScreen>();

        EventManager.TriggerEvent(EventCollection.PlayScreenRestoredAfterPause);
    }

}
