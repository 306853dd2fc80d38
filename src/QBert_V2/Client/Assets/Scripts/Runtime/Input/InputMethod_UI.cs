/*
 * Touch input for one player, built from a drag field and two hold buttons, with a control mode
 * kept in saved settings. Each GetInput call runs the current mode's calculation, which moves the
 * filtered steer and acceleration toward their targets using Time.deltaTime. It then clamps them
 * to [-1, 1] and refreshes the touch visualization. In the constant modes, horizontal drag steers
 * directly and the buttons give acceleration. In the drag modes, the finger becomes a target point
 * near the player; steer and acceleration come from the point's angle and distance through
 * inspector curves that depend on the current speed. Keyboard Escape and Enter also raise back and
 * enter events.
 */
using UnityEngine;
using System;

public class InputMethod_UI : InputMethod
{
    public enum UIControlMode
	{
		Constant,
		ConstantInverse,
		DragTouchCentered,
		DragPlayerCentered,
		/// <summary>
		/// DirectClick has the same value as DragPlayerCentered, so switches and saved settings
		/// treat them as one mode.
		/// </summary>
		DirectClick = DragPlayerCentered
	}

    //UI Elements == object references to bind to
    [SerializeField]
    UIControlMode m_controlMode;

    [SerializeField]
    bool m_useBrakeButton = true;
	/// <summary>
	/// Both setters refresh which buttons are shown, but the flags only change visibility in the
	/// drag modes.
	/// </summary>
	public bool BrakeButton
	{
		get { return m_useBrakeButton; }
		set
		{
			m_useBrakeButton = value;
			UpdateGUIForCurrentControlMode();
		}
	}

	[SerializeField]
    bool m_useAccelerateButton = true;
	public bool AccelerateButton
	{
		get { return m_useAccelerateButton; }
		set
		{
			m_useAccelerateButton = value;
			UpdateGUIForCurrentControlMode();
		}
	}

	[SerializeField]
    InputUIDragField m_steerInputField;
	
	[SerializeField]
    float m_steerInputScale = 1.0f;
	
	[SerializeField]
    float m_filterStrength = 1.0f;

	[SerializeField]
    InputUIHoldButton m_accelerationButton;
    
	[SerializeField]
    InputUIHoldButton m_decelerationButton;
    
	/// <summary>
	/// Both curves map the current speed to a distance, and together they bound the range that is
	/// rescaled to 0..1 for the steer and acceleration curves.
	/// </summary>
	[SerializeField]
	AnimationCurve m_minInputDistance;
	
	[SerializeField]
	AnimationCurve m_maxInputDistance;

	[SerializeField]
    AnimationCurve m_accelerationMapping;
	
	[SerializeField]
    float m_accelerationScale = 0.1f;
	
	[SerializeField]
    AnimationCurve m_steerMapping;
    
	[SerializeField]
    float m_steerScale = 0.01f;
    
	float m_filteredSteer;
    float m_filteredAcceleration;
    
	Transform m_playerTransform;
    
	InputUIPushButton m_jumpButton;
    TouchVisualization m_touchVis;

    public UIControlMode InputMode
    {
        get
        {
            return m_controlMode;
        }
        set
        {
            m_controlMode = value;
            UpdateGUIForCurrentControlMode();
            // The setter also writes the mode to the current settings, and OnInitialize reads it
            // back from there.
            SaveManager.Settings.Current.inputUI_Mode = m_controlMode;
        }
    }

    protected override void OnInitialize (int playerID)
    {
        // Passing false keeps the prefab's local layout under the canvas; the sibling index sets
        // its draw order among the canvas children.
        transform.SetParent(UIManager.MainCanvas.transform, false);
        
        transform.SetSiblingIndex(2);
        // The jump button is taken from the same object as the steering drag field.
        m_jumpButton = m_steerInputField.GetComponent<InputUIPushButton>();
        m_touchVis = FindObjectOfType<TouchVisualization>();

        m_filteredSteer = 0f;
        m_filteredAcceleration = 0f;

        // Assigned to the field rather than through InputMode, so startup does not write the
        // setting back.
        m_controlMode = SaveManager.Settings.Current.inputUI_Mode;
        UpdateGUIForCurrentControlMode();
    }

    public override void OnModeChange()
    {
		// PURELY TO SATISFY TEMPLATE PATTER
    }

    public override void OnDestroy()
    {
        Destroy(this.gameObject);
    }
    
	public override bool InputActive()
    {
        // A button counts only when its flag is on, even in the constant modes, where both buttons
        // are always shown.
        return (m_steerInputField.isDragging
            || (m_useAccelerateButton && m_accelerationButton.GetDigitalPress())
            || (m_useBrakeButton && m_decelerationButton.GetDigitalPress()));
    }

	public override void GetInput(out float steering, out float acceleration)
    {
        // Filtering advances on every call, so calling GetInput more than once per frame moves the
        // values further toward their targets.
        switch (m_controlMode)
        {
            case UIControlMode.Constant:
            case UIControlMode.ConstantInverse:
                CalculateConstantMode();
                break;
            case UIControlMode.DragTouchCentered:
                Calculate2DDragInput(true);
                break;
            case UIControlMode.DragPlayerCentered:
                Calculate2DDragInput(false);
                break;
        }
        
		// Only the outputs are clamped, not the stored values; for example, braking while steering
		// can hold acceleration below -1 internally.
		steering = Mathf.Clamp(m_filteredSteer, -1f, 1f);
        acceleration = Mathf.Clamp(m_filteredAcceleration, -1f, 1f);

		if (m_touchVis != null)
		{
			m_touchVis.UpdateVisualization(m_steerInputField.isDragging, m_steerInputField.GetCurrentPosition(), m_controlMode != UIControlMode.DragPlayerCentered, true, m_controlMode == UIControlMode.DragTouchCentered || m_controlMode == UIControlMode.DragPlayerCentered);
		}
	}

    public override void RegisterJumpEventReceiver(Action callback)
    {
		m_jumpButton.RegisterEventReceiver(callback, false, true);
    }



    /// <summary>
    /// Runs in both play and menu modes, so Escape and Enter always raise their events.
    /// </summary>
    void Update()
    {
        // Escape
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            EventManager.TriggerEvent(EventCollection.ButtonBack);
        }

        // Enter
		if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
		{
            EventManager.TriggerEvent(EventCollection.ButtonEnter);
        }
    }

    void UpdateGUIForCurrentControlMode()
    {
        switch (m_controlMode)
        {
            // The constant modes always show both buttons whatever the flags say; the drag modes
            // follow the flags.
            case UIControlMode.Constant:
            case UIControlMode.ConstantInverse:
                m_accelerationButton.gameObject.SetActive(true);
                m_decelerationButton.gameObject.SetActive(true);

                m_steerInputField.gameObject.SetActive(true);
                break;
            case UIControlMode.DragTouchCentered:
            case UIControlMode.DragPlayerCentered:
                m_accelerationButton.gameObject.SetActive(m_useAccelerateButton);
                m_decelerationButton.gameObject.SetActive(m_useBrakeButton);

                m_steerInputField.gameObject.SetActive(true);
                break;
        }
    }

    void CalculateConstantMode()
    {
        //Steering
        m_filteredSteer = Mathf.Lerp(m_filteredSteer, -m_steerInputField.GetCurrentDragX() * m_steerInputScale * (m_controlMode == UIControlMode.ConstantInverse ? -1f : 1f), m_filterStrength * Time.deltaTime);

        //Computing new acceleration via buttons
        float accelerationPress = m_accelerationButton.GetAnalogPress();
        float decelerationPress = m_decelerationButton.GetAnalogPress();

        float tempAccel = accelerationPress - decelerationPress;
        //Extra acceleration on low speeds.
        tempAccel += 0.01f;  
        //Sliding penalty for extreme turns
        if (tempAccel <= 0f)
        {
            // Applies only when braking or idle-free accel is non-positive. For example, full
            // brake with a filtered steer of 0.6 gives 0 - 1 + 0.01 - 0.18 = -1.17.
            tempAccel = tempAccel - m_filteredSteer*m_filteredSteer*0.5f;
        }
        m_filteredAcceleration = Mathf.Lerp(m_filteredAcceleration, tempAccel, m_filterStrength * Time.deltaTime);
    }

    void Calculate2DDragInput(bool touchCentered)
    {
        // Without a player this returns before filtering, so the previous filtered values stay.
        if (m_playerTransform == null)
        {
            m_playerTransform = PlayerManager.player.playerTransform;
            if (m_playerTransform == null)
            {
                return;
            }
        }

        float accelPress = 0f;
        // Brake subtracts and accelerate adds, each only when its flag is on.
        if (m_useBrakeButton)
        {
            accelPress -= m_decelerationButton.GetAnalogPress();
        }

        if (m_useAccelerateButton)
        {
            accelPress += m_accelerationButton.GetAnalogPress();
        }
        
        float tempSteer = 0f;
        if (m_steerInputField.isDragging)
        {
            Vector3 playerLevelPos = Vector3.zero;
            // The camera-to-player distance is used as the screen depth, so the finger maps to a
            // point at roughly the player's distance.
            float depth = (mainCamera.transform.position - m_playerTransform.position).magnitude;

            Vector2 currentFinger = m_steerInputField.GetCurrentPosition();
            Vector3 thisfinger = mainCamera.ScreenToWorldPoint(new Vector3(currentFinger.x, currentFinger.y, depth));
            
            if (touchCentered)
            {
                Vector2 start = m_steerInputField.GetDragStartPosition();
                Vector3 startfinger = mainCamera.ScreenToWorldPoint(new Vector3(start.x, start.y, depth));

                // Touch-centered: the target is the player's position plus the finger's movement
                // since touch-down, amplified 1.5 times, so the point where the drag starts does
                // not matter.
                playerLevelPos = m_playerTransform.position + (thisfinger - startfinger) * 1.5f;
            }
            else
            {
                // Player-centered: the line from the camera through the finger point is extended
                // down to the player's height. For example, with the camera at y 10, the player at
                // y 0 and the finger point at y 5 and 3 units right of the camera, 3 / -5 * -10 =
                // 6, so the target lies 6 units right.
                float x = mainCamera.transform.position.x + (thisfinger.x - mainCamera.transform.position.x) / (thisfinger.y - mainCamera.transform.position.y) * (m_playerTransform.position.y - mainCamera.transform.position.y);
                float y = m_playerTransform.position.y;
                float z = mainCamera.transform.position.z + (thisfinger.z - mainCamera.transform.position.z) / (thisfinger.y - mainCamera.transform.position.y) * (m_playerTransform.position.y - mainCamera.transform.position.y);
                
                playerLevelPos = new Vector3(x, y, z);
            }

            float acceleration;
            float steer;
			CalculateInputFromTargetPosition(playerLevelPos, out acceleration, out steer);

			tempSteer += steer;

			// Drag acceleration counts only when the accelerate button is off. If the brake button
			// is on, the drag may only add forward acceleration and braking is left to the button.
			if (!m_useAccelerateButton)
			{
				if(!m_useBrakeButton)
				{
					accelPress += acceleration;
				}
				else
				{
					accelPress += Mathf.Max(0f, acceleration);
				}
			}
        }

        //INPUT FILTERING
        m_filteredSteer = Mathf.Lerp(m_filteredSteer, tempSteer, m_filterStrength * Time.deltaTime);
        m_filteredAcceleration = Mathf.Lerp(m_filteredAcceleration, accelPress, m_filterStrength * Time.deltaTime);
    }


    void CalculateInputFromTargetPosition(Vector3 playerLevelPosition, out float accelerationInput, out float steerInput)
	{
		// The distance is measured in 3D, but the directions below are flattened to the ground
		// plane; Unity's normalized returns zero for a target on top of the player.
		float targetDistance = (playerLevelPosition - m_playerTransform.position).magnitude;
		
		// Xz Level vectors
		Vector2 targetDirection = new Vector2(playerLevelPosition.x - m_playerTransform.position.x, playerLevelPosition.z - m_playerTransform.position.z).normalized;
		Vector2 playerForward = new Vector2(m_playerTransform.forward.x, m_playerTransform.forward.z).normalized;
		Vector2 playerRight = new Vector2(m_playerTransform.right.x, m_playerTransform.right.z).normalized; ;
		
		// Target direction compared to player directions in range [-1,1]
		float forwardDot = Vector2.Dot(playerForward, targetDirection);
		float sideDot = Vector2.Dot(playerRight, targetDirection);
		// Clamped so that rounding just past ±1 cannot make Asin return NaN. The resulting angle
		// lies between -90 and 90 degrees and does not distinguish ahead from behind.
		sideDot = Mathf.Clamp(sideDot, -1f, 1f);

		// Asin of side dot product gives angle to target in degrees
		float angle = Mathf.Asin(sideDot) * Mathf.Rad2Deg;

		// Read required acceleration and steering from curves, dependent on target distance within min/max boundaries
		float currentSpeed = PlayerManager.player.locomotion.CurrentSpeed();
		float minDist = m_minInputDistance.Evaluate(currentSpeed);
		float maxDist = m_maxInputDistance.Evaluate(currentSpeed);
		// Distance rescaled to 0..1 between the speed-dependent bounds. For example, min 2, max 6
		// and distance 4 give 0.5; anything closer than min gives 0 and anything beyond max gives
		// 1.
		float distParam = Mathf.Clamp01((targetDistance - minDist) / (maxDist - minDist));

		// Steer grows with the angle in degrees: with a scale of 0.01 and a curve value of 1, a
		// 90° target gives 0.9 before filtering.
		steerInput = angle * m_steerMapping.Evaluate(distParam) * m_steerScale;
		accelerationInput = m_accelerationMapping.Evaluate(distParam) * m_accelerationScale;
		
		// If target is closer to backwards direction, restrict acceleration in accordance
		if (accelerationInput > 0f)
		{
			// Forward acceleration is scaled by the forward dot and becomes zero for targets level
			// with or behind the player; negative curve values pass through unchanged.
			accelerationInput = accelerationInput * Mathf.Max(0f, forwardDot);
		}
	}

	void OnDrawGizmosSelected()
	{
		// Draws only in play mode and in the player-centered mode, where these distances apply.
		if (!Application.isPlaying || m_controlMode != UIControlMode.DragPlayerCentered)
		{
			return;
		}

		if (m_playerTransform == null)
		{
			return;
		}
		
		float currentSpeed = PlayerManager.player.locomotion.CurrentSpeed();

		// Meaningful input regions based on distance to target
		Gizmos.color = new Color(1.0f, 0f, 0f, 0.5f);
		// The red circle is the minimum distance and the green circle the maximum, both evaluated
		// at the current speed.
		Gizmos.DrawWireSphere(m_playerTransform.position, m_minInputDistance.Evaluate(currentSpeed));
		Gizmos.color = new Color(0f, 1.0f, 0f, 0.5f);
		Gizmos.DrawWireSphere(m_playerTransform.position, m_maxInputDistance.Evaluate(currentSpeed));

	}
}
