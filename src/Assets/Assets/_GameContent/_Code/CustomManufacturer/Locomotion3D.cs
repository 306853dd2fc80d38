using UnityEngine;

/// <summary>
/// Drives the bike on the ground it was placed on: the player's input accelerates, brakes and steers it along the curves
/// of Locomotion3DCurves. A crash hides the bike and hands over to the player's ragdoll.
/// </summary>
public class Locomotion3D : MonoBehaviour, ILocomotion
{
    private const float GRAVITY = 9.81f;

    // the slide drag curve gives the share of the sideways speed the tyres take in this time (Unity's default fixed step)
    private const float SLIDE_DRAG_STEP = 0.02f;

    private const float GROUND_TOLERANCE = 0.01f;

    private const float REAR_WHEEL_DISTANCE = 0.5f;

    // the ground's splat maps span this many metres in x and z from the world origin
    private const float GROUND_UV_SIZE = 1000.0f;

    [SerializeField]
    private float m_jumpSpeed = 4.0f;

    private Rigidbody m_rigidbody;
    private Renderer[] m_disableWhenRagdollMode;
    private Transform m_ragdoll;
    private InputMethod m_jumpInput;

    private float m_maxSpeed;
    private AnimationCurve m_accelerationCurve;
    private AnimationCurve m_brakeCurve;
    private AnimationCurve m_steerCurve;
    private AnimationCurve m_slideDragCurve;

    private bool m_moving;
    private bool m_playerControlled;
    private float m_groundHeight;
    private float m_heading;
    private Vector3 m_velocity;

    private float m_inputSteer;
    private float m_inputAccelerate;
    private float m_rearParticleEmission;
    private CrashReason m_lastCrashReason;
    private Vector3 m_lastCrashPosition;

    #region State

    public int GetRigidbodyInstanceID { get { return m_rigidbody.GetInstanceID(); } }
    public float InputAccelerate { get { return m_inputAccelerate; } }
    public float InputSteer { get { return m_inputSteer; } }
    public float RearParticleEmission { get { return m_rearParticleEmission; } }
    public bool PlayerControlled { get { return m_playerControlled; } }
    public CrashReason LastCrashReason { get { return m_lastCrashReason; } }
    public Vector3 LastCrashPosition { get { return m_lastCrashPosition; } }

    public Vector2 RearHitGroundUV
    {
        get
        {
            Vector3 rear = transform.position - transform.forward * REAR_WHEEL_DISTANCE;
            return new Vector2(Mathf.Clamp01(rear.x / GROUND_UV_SIZE), Mathf.Clamp01(rear.z / GROUND_UV_SIZE));
        }
    }

    public float CurrentSpeed()
    {
        return CurrentSpeed2D().magnitude;
    }

    public Vector2D CurrentSpeed2D()
    {
        return new Vector2D(m_velocity);
    }

    #endregion

    #region Control

    public void Initialize(LocomotionParameter normalizedParameter)
    {
        Locomotion3DCurves curves = new Locomotion3DCurves(normalizedParameter);

        m_maxSpeed = curves.MaxSpeed;
        m_accelerationCurve = curves.InputScaleAcceleration;
        m_brakeCurve = curves.InputScaleBrake;
        m_steerCurve = curves.InputScaleSteer;
        m_slideDragCurve = curves.SlideDragBasedOnSpeed;
    }

    public void SetDisableWhenRagdollMode(Renderer[] renderers)
    {
        m_disableWhenRagdollMode = renderers;
    }

    public void Reset()
    {
        Stop();
        m_lastCrashReason = CrashReason.None;
        SetBikeVisible(true);

        if (m_ragdoll != null)
        {
            m_ragdoll.gameObject.SetActive(false);
            m_ragdoll = null;
        }
    }

    public void Run()
    {
        Reset();

        m_groundHeight = transform.position.y;
        m_heading = transform.eulerAngles.y;
        m_moving = true;

        // the bike stands at the start until the input that starts the run
        EventManager.AddListener(EventCollection.OnRun, OnRun);

        // once per input object: it is replaced when the player switches the input method
        InputMethod input = InputManager.input;
        if (input != m_jumpInput)
        {
            input.RegisterJumpEventReceiver(Jump);
            m_jumpInput = input;
        }
    }

    private void OnRun()
    {
        EventManager.RemoveListener(EventCollection.OnRun, OnRun);
        m_playerControlled = true;
    }

    public void OnFinish()
    {
        m_playerControlled = false;
    }

    public void Unload()
    {
        EventManager.RemoveListener(EventCollection.OnRun, OnRun);
        m_moving = false;
        m_playerControlled = false;
        m_disableWhenRagdollMode = null;
        m_ragdoll = null;
        m_jumpInput = null;
        m_accelerationCurve = null;
        m_brakeCurve = null;
        m_steerCurve = null;
        m_slideDragCurve = null;
    }

    private void Jump()
    {
        if (m_playerControlled && m_rigidbody.position.y <= m_groundHeight + GROUND_TOLERANCE)
        {
            m_velocity.y = m_jumpSpeed;
        }
    }

    private void Stop()
    {
        m_moving = false;
        m_playerControlled = false;
        m_velocity = Vector3.zero;
        m_rigidbody.velocity = Vector3.zero;
        m_inputSteer = 0.0f;
        m_inputAccelerate = 0.0f;
        m_rearParticleEmission = 0.0f;
    }

    #endregion

    #region Motion

    private void Awake()
    {
        m_rigidbody = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        // game time, so that the pause stops the bike
        float deltaTime = GameTime.fixedDeltaTime;
        if (!m_moving || deltaTime <= 0.0f)
        {
            return;
        }

        if (m_playerControlled)
        {
            InputManager.input.GetInput(out m_inputSteer, out m_inputAccelerate);
        }
        else
        {
            m_inputSteer = 0.0f;
            m_inputAccelerate = 0.0f;
        }

        Vector3 position = m_rigidbody.position;
        if (position.y <= m_groundHeight + GROUND_TOLERANCE)
        {
            Drive(deltaTime);
        }
        else
        {
            m_rearParticleEmission = 0.0f;
        }

        // gravity, and the ground it started on holds it up
        float vertical = m_velocity.y - GRAVITY * deltaTime;
        if (position.y + vertical * deltaTime < m_groundHeight)
        {
            vertical = (m_groundHeight - position.y) / deltaTime;
        }
        m_velocity.y = vertical;

        // the body moves by its velocity each fixed step of the engine, scaled here to game time
        m_rigidbody.rotation = Quaternion.Euler(0.0f, m_heading, 0.0f);
        m_rigidbody.velocity = m_velocity * GameTime.TimeScale;
    }

    private void Drive(float deltaTime)
    {
        float radians = m_heading * Mathf.Deg2Rad;
        Vector3 forward = new Vector3(Mathf.Sin(radians), 0.0f, Mathf.Cos(radians));
        Vector3 right = new Vector3(Mathf.Cos(radians), 0.0f, -Mathf.Sin(radians));

        Vector3 flat = new Vector3(m_velocity.x, 0.0f, m_velocity.z);
        float speed = flat.magnitude;
        float forwardSpeed = Vector3.Dot(flat, forward);
        float sideSpeed = Vector3.Dot(flat, right);

        // without the player's control (after the finish) the rider brakes to a stop
        float accelerate = m_playerControlled ? m_inputAccelerate : -1.0f;
        if (accelerate > 0.0f)
        {
            forwardSpeed = Mathf.Min(forwardSpeed + accelerate * m_accelerationCurve.Evaluate(speed) * deltaTime, m_maxSpeed);
        }
        else
        {
            float brake = -accelerate * m_brakeCurve.Evaluate(speed) * deltaTime;
            forwardSpeed = Mathf.Sign(forwardSpeed) * Mathf.Max(Mathf.Abs(forwardSpeed) - brake, 0.0f);
        }

        sideSpeed *= Mathf.Pow(1.0f - Mathf.Clamp01(m_slideDragCurve.Evaluate(speed)), deltaTime / SLIDE_DRAG_STEP);
        m_heading += m_inputSteer * m_steerCurve.Evaluate(speed) * deltaTime;

        // the rear wheel's slip: how hard the tyres pushed this step, in g
        Vector3 driven = forward * forwardSpeed + right * sideSpeed;
        m_rearParticleEmission = Mathf.Clamp01((driven - flat).magnitude / (GRAVITY * deltaTime));
        m_velocity = new Vector3(driven.x, m_velocity.y, driven.z);
    }

    #endregion

    #region Crash

    public void OnHitObstacle(Impact impact)
    {
        if (m_lastCrashReason == CrashReason.None)
        {
            Crash(CrashReason.ObstacleHit);
        }
    }

    public void OnLoseControl()
    {
        if (m_lastCrashReason == CrashReason.None)
        {
            m_lastCrashReason = CrashReason.ExternalTrigger;
            m_playerControlled = false;
            EventManager.TriggerEvent(EventCollection.OnLoseControl);
            Crash(CrashReason.ExternalTrigger);
        }
    }

    private void Crash(CrashReason reason)
    {
        Vector3 velocity = m_velocity;

        Stop();
        m_lastCrashReason = reason;
        m_lastCrashPosition = transform.position;
        SetBikeVisible(false);

        // the ragdoll takes over in the rider's pose and with the bike's velocity
        m_ragdoll = PlayerManager.player.ragDollTransform;
        if (m_ragdoll != null)
        {
            m_ragdoll.gameObject.SetActive(true);

            RagdollControll[] ragdolls = m_ragdoll.GetComponentsInChildren<RagdollControll>();
            for (int i = 0; i < ragdolls.Length; i++)
            {
                ragdolls[i].MatchSourceRigPose();
                ragdolls[i].ApplyVelocity(velocity);
            }
        }

        EventManager.TriggerEvent(EventCollection.OnPhysicalCrash);
    }

    private void SetBikeVisible(bool visible)
    {
        if (m_disableWhenRagdollMode != null)
        {
            for (int i = 0; i < m_disableWhenRagdollMode.Length; i++)
            {
                m_disableWhenRagdollMode[i].enabled = visible;
            }
        }
    }

    #endregion
}
