/*
 * Base class for per-player input sources. Initialize stores the player id, calls the subclass's
 * OnInitialize and subscribes to run, pause and menu events. Those events flip a shared menu/play
 * flag and notify the subclass through OnModeChange only on real transitions. When a run is ready,
 * the class waits for the subclass to report real input before raising OnRun. Destroy unsubscribes
 * and then hands cleanup to the subclass.
 */
using UnityEngine;
using System.Collections;

public abstract class InputMethod : MonoBehaviour
{
	bool m_initialized = false;
	int m_playerID;

	protected bool IsInitialized { get { return m_initialized; } }

	public void Initialize(int playerID)
	{
		// A second call returns early, so the listeners are never added twice.
		if (m_initialized)
		{
			return;
		}

		m_playerID = playerID;

		OnInitialize(m_playerID);

	    EventManager.AddListener(EventCollection.ReadyToRun, OnReadyToRun);
        EventManager.AddListener(EventCollection.Input_ResumeFromPause, PlayModeEnter);
		EventManager.AddListener(EventCollection.Input_Pause, PlayModeExit);
		EventManager.AddListener(EventCollection.EnterMenuMode, PlayModeExit);
		EventManager.AddListener(EventCollection.OnEndRun, PlayModeExit);
        

        m_initialized = true;
	}
	public void Destroy()
	{
        EventManager.RemoveListener(EventCollection.ReadyToRun, OnReadyToRun);
        EventManager.RemoveListener(EventCollection.Input_ResumeFromPause, PlayModeEnter);
		EventManager.RemoveListener(EventCollection.Input_Pause, PlayModeExit);
		EventManager.RemoveListener(EventCollection.EnterMenuMode, PlayModeExit);
		EventManager.RemoveListener(EventCollection.OnEndRun, PlayModeExit);

		OnDestroy();
	}

	//Input calculation related variables
	private bool m_isInMenu=true;
	protected bool IsInMenu { get { return m_isInMenu; } }
	private Camera m_mainCamera;
	/// <summary>
	/// Look for an overwrite main camera from the camera manager. Fall back to main camera tagged camera.
	/// </summary>
	/// <value>The main camera (or overwrite)</value>
	protected Camera mainCamera
	{
		get
		{
			// Caches the play camera's camera once it is found. The Camera.main fallback is not
			// cached, so later reads try the play camera again.
			if (m_mainCamera == null)
			{
				PlayCamera cam = CameraManager.playCamera;
				if (cam != null)
				{
					m_mainCamera = CameraManager.playCamera.camera;
				}
				if (m_mainCamera == null)
				{
					return Camera.main;
				}
			}
			return m_mainCamera;
		}
	}

	void PlayModeEnter()
	{
		// These guards make repeated events harmless, because OnModeChange fires only when the
		// flag actually changes.
		if (m_isInMenu)
		{
			Console.LogDebug("InputMethod now in play mode.", ConsoleCategory.Input);
			m_isInMenu = false;
			OnModeChange();
		}
	}
	void PlayModeExit()
	{
		if (!m_isInMenu)
		{
			Console.LogDebug("InputMethod now in menu mode.", ConsoleCategory.Input);
			m_isInMenu = true;
			OnModeChange();
		}
	}

    void OnReadyToRun()
    {
		PlayModeEnter();
        // The coroutine is started by name, so renaming CheckForInput breaks this without a
        // compile error.
        StartCoroutine("CheckForInput");
    }

    IEnumerator CheckForInput()
    {
        //wait a bit to skip the first frames
        yield return new WaitForSeconds(0.25f);
        // Polls once per frame until the subclass reports input, then raises OnRun once.
        while (!InputActive())
        {
            yield return null;
        }
        EventManager.TriggerEvent(EventCollection.OnRun);
    }

	public abstract void GetInput(out float steering, out float acceleration);
    public abstract void RegisterJumpEventReceiver(System.Action callback);
	public abstract bool InputActive();

	public abstract void OnModeChange();
    public abstract void OnDestroy();

    protected abstract void OnInitialize(int playerID);
}
