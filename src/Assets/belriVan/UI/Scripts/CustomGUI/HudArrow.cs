/*
 * Drives an animated arrow that follows the player and mirrors its steering and throttle input.
 * The gameplay-start event starts a per-frame coroutine and the menu event stops it. While the
 * player is in control and input is active, the arrow is shown. Smoothed steer and speed values
 * feed the animator's turn and speed parameters, and the speed also picks the material colour from
 * a gradient. Otherwise the renderer is hidden.
 */
using System.Collections;
using UnityEngine;

public class HudArrow : MonoBehaviour
{
    [SerializeField]
    private Gradient m_accelerationColor;

    [SerializeField]
    private float m_steerScale = 1.0f;
    [SerializeField]
    private float m_accelerationScale = 1.0f;

    [SerializeField]
    private float m_responsiveness = 4.0f;

    private ILocomotion m_locomotion;

    private Animator m_animator;
    private Renderer m_meshRenderer;
    private Material m_arrowMaterial;

    private ParentConstraint m_parentConstraint;

    private InputMethod m_inputMethod;

    private int m_turnID;
    private int m_speedID;

    private float m_softTurn;
    private float m_softSpeed;
	
    private bool m_active;

    private bool m_gameRunning;
    private bool m_showArrow;
   
    private void Awake()
    {
        // Detaching at wake-up takes the arrow out of its parent's hierarchy; OnStartGameplay
        // later gives the constraint the player transform.
        transform.parent = null;
    }

    private void OnEnable()
    {
        EventManager.AddListener(EventCollection.ReadyToRun, OnStartGameplay);
        EventManager.AddListener(EventCollection.EnterMenuMode, OnStopGameplay);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(EventCollection.ReadyToRun, OnStartGameplay);
        EventManager.RemoveListener(EventCollection.EnterMenuMode, OnStopGameplay);
    }

    private void Start()
    {
        m_animator = GetComponent<Animator>();
        m_meshRenderer = GetComponentInChildren<Renderer>();

        m_speedID = Animator.StringToHash("speed");
        m_turnID = Animator.StringToHash("turn");

        // Reading .material gives this renderer its own material instance, so colour changes
        // affect only this arrow.
        m_arrowMaterial = m_meshRenderer.material;
        
        m_parentConstraint = gameObject.GetComponent<ParentConstraint>(true);

        m_meshRenderer.enabled = false;

		m_animator.Play("Blend Tree");
    }

    private void OnStartGameplay()
    {
        m_gameRunning = true;
        m_showArrow = true;

        m_locomotion = PlayerManager.player.locomotion;
        m_parentConstraint.SetDriver(PlayerManager.player.playerTransform, false, false, true, false);

        // Stopping any running loop first keeps a repeated ReadyToRun from running two loops at
        // once.
        StopCoroutine("RunningLoop");
        StartCoroutine("RunningLoop");
    }

    private void OnStopGameplay()
    {
        // Clearing the flag ends the loop at its next check, and the loop then hides the arrow.
        m_gameRunning = false;
    }

    private IEnumerator RunningLoop()
    {
        m_inputMethod = InputManager.input;

        while (m_gameRunning)
        {
            if (m_showArrow && m_locomotion.PlayerControlled && m_inputMethod.InputActive())
            {
                if (!m_active)
                {
                    // become active and save current input value
                    m_meshRenderer.enabled = true;
                    m_softTurn = m_locomotion.InputSteer * m_steerScale;
                    m_softSpeed = m_locomotion.InputAccelerate * m_accelerationScale;

                    m_active = true;
                }

                // The lerp factor is deltaTime × responsiveness, so each frame closes part of the
                // gap: at 60 fps and 4.0, about 6.7% of it.
                m_softSpeed = Mathf.Lerp(m_softSpeed, m_locomotion.InputAccelerate * m_accelerationScale, Time.deltaTime * m_responsiveness);
                m_softTurn = Mathf.Lerp(m_softTurn, m_locomotion.InputSteer * m_steerScale, Time.deltaTime * m_responsiveness);
                
                // Speed is shifted by 0.5 before sampling, so a speed of 0 samples the gradient's
                // middle and −0.5 and 0.5 sample its ends.
                m_arrowMaterial.color = m_accelerationColor.Evaluate(m_softSpeed + 0.5f);
                
                m_animator.SetFloat(m_turnID, m_softTurn);
                m_animator.SetFloat(m_speedID, m_softSpeed);
            }
            else if (m_active)
            {
                if (DebuggingOutput.Instance != null)
                {
                    DebuggingOutput.Instance.AddOutput("hudArrow", "Arrow - Speed=#.## Turn=#.##\n\n\n\n\n");
                }

                // Losing control or input hides the arrow once and clears m_active, so the next
                // active frame reseeds the smoothed values from current input.
                m_meshRenderer.enabled = false;
                m_active = false;
            }

            yield return null;
        }

        m_meshRenderer.enabled = false;
        m_active = false;
    }
}
