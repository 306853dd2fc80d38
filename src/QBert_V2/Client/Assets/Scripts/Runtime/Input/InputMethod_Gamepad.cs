/*
 * Reads one Rewired player's sticks and buttons. The stick direction is taken relative to the
 * camera view and turned into steering relative to the player's heading. Each frame, CheckInput
 * samples raw axes and fires menu or pause events. Update then maps the stick to a steer value and
 * low-pass filters steer and acceleration, and GetInput returns the filtered values. OnModeChange
 * switches which Rewired map category is enabled, so menu and gameplay bindings are not active
 * together.
 */
using System;
using UnityEngine;
using Rewired;

public class InputMethod_Gamepad : InputMethod
{
	[SerializeField]
	float m_filterStrength = 10f;

    float m_filteredSteer;
    float m_filteredAcceleration;
    
    Transform m_playerTransform;
    Vector2D m_playerForward2D;
	Vector2D m_inputDirection;
	float m_rawAccelerate;

	Action m_jumpEventReceiver;

	Transform m_mainCameraTransform;

    ILocomotion m_locomotion;

    Rewired.Player m_rewiredPlayer;
    
    protected override void OnInitialize (int playerID)
    {
        m_playerForward2D = new Vector2D();
        m_inputDirection = new Vector2D();
        m_rewiredPlayer = ReInput.players.GetPlayer(playerID);
    }

    public override void RegisterJumpEventReceiver (Action callback)
    {
		m_jumpEventReceiver = callback;
    }

    public override bool InputActive ()
    {
        // Squared values compared with 0.01 mean the trigger or the stick must exceed 0.1 in
        // magnitude.
        return m_rawAccelerate * m_rawAccelerate > 0.01f
            || m_inputDirection.x * m_inputDirection.x + m_inputDirection.z * m_inputDirection.z > 0.01f;
    }

	public override void OnModeChange()
	{

		// Make sure the input system accepts button presses for the current mode
		m_rewiredPlayer.controllers.maps.SetMapsEnabled(IsInMenu, "Default");
		m_rewiredPlayer.controllers.maps.SetMapsEnabled(!IsInMenu, "GamePlay");
	}

    public override void OnDestroy()
    {
        Destroy(gameObject);
    }

    void Update()
    {
		if (!IsInitialized)
		{
			return;
		}

		// Runs before the camera and player checks, so button events still fire when neither
		// exists.
		CheckInput();

        // Calculate steer input
		if (mainCamera == null)
		{
			return;
		}
		if (m_mainCameraTransform == null)
		{
			m_mainCameraTransform = mainCamera.transform;
		}

        if (m_playerTransform == null)
        {
			m_playerTransform = PlayerManager.player.playerTransform;
            if (m_playerTransform == null)
            {
                return;
            }
        }

        float tempSteer = 0f;

		float inputSqrMagnitude = m_inputDirection.sqrMagnitude;
		if (inputSqrMagnitude > 0.01f)
        {
            //Transform player forward into direction space
            Vector3 tempFor = m_playerTransform.forward;
            tempFor.y = 0f;
            // The flattened heading expressed in camera space, so it can be compared with the
            // stick, whose up direction is screen up.
            Vector3 dirSpacePlayerForward = m_mainCameraTransform.InverseTransformDirection(tempFor);

			// XZ PROJECTION
			m_playerForward2D.x = dirSpacePlayerForward.x;

            // When y is not zero, this folds the camera-space y into z and keeps z's sign: z /
            // cos(atan(y / z)) equals ±sqrt(y² + z²). For example, y = 0.6 and z = 0.8 give 1.0.
            // When y is exactly zero, z is kept if x is positive and negated otherwise.
            float denomAngle;
            if (dirSpacePlayerForward.y != 0f)
            {
                denomAngle = Mathf.Atan(dirSpacePlayerForward.y / dirSpacePlayerForward.z);
            }
            else
            {
                if (dirSpacePlayerForward.x > 0f)
                {
                    denomAngle = 0f;
                }
                else
                {
                    denomAngle = Mathf.PI;
                }
            }
            m_playerForward2D.z = dirSpacePlayerForward.z / Mathf.Cos(denomAngle);

            //Normalized player forward times direction
            m_inputDirection.Normalize();
            m_playerForward2D.Normalize();
        
			// Dot product of player direction and stick direction is used to calculate forward backwards,
			//	and cross product z component is linearly from -1 to 1 for sliding on ground to steer.

            //Calculate uncapped result steer
            tempSteer = Vector2D.Dot(m_inputDirection, m_playerForward2D);

            //Calculating trig stuff
            Vector2D otherVec = new Vector2D(-m_inputDirection.z, m_inputDirection.x);
            // otherVec is the stick direction turned a quarter turn, so this sign says which side
            // of the stick the heading lies on. Mathf.Sign returns 1 for zero.
            float sign = Mathf.Sign(Vector2D.Dot(m_playerForward2D, otherVec));

            //Calculate magnitude to multiply steer by
            float inputMagnitude = Mathf.Sqrt(inputSqrMagnitude);

            // Steer is full when the stick is perpendicular to the heading and zero when they are
            // aligned. A negative dot is raised to the tenth power first, so pushing against the
            // heading still steers hard. For example, a dot of -0.9 becomes 0.349, which gives 1 -
            // 0.122 = 0.88 times the stick magnitude.
            if (tempSteer < 0f)
            {
                tempSteer = Mathf.Pow(tempSteer, 10f);
            }
            tempSteer = (1f - tempSteer * tempSteer) * inputMagnitude * sign;
        }

        // Exponential smoothing: at strength 10 and 60 fps, each frame moves about a sixth of the
        // way to the target. Lerp clamps its factor, so a frame of 0.1 s or longer jumps straight
        // to the target. The early returns above skip this step and leave the filtered values
        // unchanged.
        m_filteredSteer = Mathf.Lerp(m_filteredSteer, tempSteer, m_filterStrength * GameTime.deltaTime);
        m_filteredAcceleration = Mathf.Lerp(m_filteredAcceleration, m_rawAccelerate,m_filterStrength * GameTime.deltaTime);
    }

	void CheckInput()
	{
		if (IsInMenu)
		{
			if (m_rewiredPlayer.GetButtonDown("UICancel"))
			{
				EventManager.TriggerEvent(EventCollection.ButtonBack);
			}
			if (m_rewiredPlayer.GetButtonDown("UISubmit"))
			{
				EventManager.TriggerEvent(EventCollection.ButtonEnter);
			}
		}
		else
		{

			m_inputDirection.x = m_rewiredPlayer.GetAxis("TurnHorizontal");
			m_inputDirection.z = m_rewiredPlayer.GetAxis("TurnVertical");
			m_rawAccelerate = m_rewiredPlayer.GetAxis("Accelerate");

			if (m_rewiredPlayer.GetButtonDown("Jump"))
			{
				if (m_jumpEventReceiver != null)
				{
					m_jumpEventReceiver();
				}
			}

			if( m_rewiredPlayer.GetButtonDown("UICancel"))
			{
				EventManager.TriggerEvent(EventCollection.Input_Pause);
			}
			// In play mode, both submit and cancel raise pause.
			if (m_rewiredPlayer.GetButtonDown("UISubmit"))
			{
				EventManager.TriggerEvent(EventCollection.Input_Pause);
			}
		}
	}

    public override void GetInput(out float steering, out float acceleration)
    {
        steering = m_filteredSteer;
        acceleration = m_filteredAcceleration;
    }
}
