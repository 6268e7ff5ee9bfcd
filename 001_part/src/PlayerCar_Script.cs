using UnityEngine;
using System;

[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
	#region GUI Variables
	public Texture2D leftArrow;
	public Texture2D rightArrow;
	public Texture2D btnNitro;
	#endregion
	
	#region Physics	
    public WheelCollider FrontLeftWheel;			// Drag the actual collider here
    public WheelCollider FrontRightWheel;
    public GameObject wheelDrawing;

    /// <summary>
    /// ShiftGears only selects index 2 or 3, so this needs at least four entries; a larger ratio
    /// gives less torque.
    /// </summary>
    public float[] GearRatio;								// Ratio of each gear
    public int CurrentGear = 0;							// Gear we are currently in

    public float EngineTorque = 600.0f;						// The torque delivered to the wheel collider while pressing accelerator
    public float MaxEngineRPM = 3000.0f;						// Top Speed
    public float MinEngineRPM = 1000.0f;
    private float EngineRPM = 0.0f;	
    
    public float speed = 1;
	#endregion

    public float move;
    public float rotateSpeed = 0.01f;
    public bool isRepeatButtonClick;
    public GameScript gameScript; 
    private float normalSpeed;

    #region Wheels
    public GameObject WheelObjectFrontLeft;
    public GameObject WheelObjectFrontRight;
    public GameObject WheelObjectBackLeft;
    public GameObject WheelObjectBackRight;

    float leftWheelInitialAngle;
    float rightWheelInitialAngle;
    float carAngle;
    bool isWheelRotate;
    #endregion
     
    private bool isNitro;
    private string debugText = string.Empty;

    void Start()
    {
        gameScript = (GameScript)Camera.main.GetComponent("GameScript");

        // A lower centre of mass makes the rigidbody less likely to tip.
        float newCenterOfMass = -1.5f;
        Vector3 centerOfMass = rigidbody.centerOfMass;
        centerOfMass.y = newCenterOfMass;
        rigidbody.centerOfMass = centerOfMass;

        // Update rebuilds speed from this every frame, so changing speed after Start has no
        // lasting effect.
        normalSpeed = speed;
        isNitro = false;

        WheelObjectFrontLeft.transform.eulerAngles = new Vector3(0, 260, 0);
        WheelObjectFrontRight.transform.eulerAngles = new Vector3(0, 100, 0);
    }
	
    void Update()
    {
        // Gear, pitch, torque and steering all stay untouched until the game starts.
        if (!gameScript.isGameStarted)
            return;

        foreach (Touch touch in Input.touches)
        {
            // A still touch after an arrow press clears move and the flag until the repeat button
            // fires again.
            if (touch.phase == TouchPhase.Stationary && isRepeatButtonClick == true)
                moveForward();
        }
        //fx for the drag
        rigidbody.drag = rigidbody.velocity.magnitude / 250;

		//Shift gears according to parameters.
        EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
        // This runs after EngineRPM is computed, so that value uses last frame's gear, while the
        // torque below uses the new one.
        ShiftGears();
		// Pitch runs from 1 to 2; at 1500 of 3000 RPM it is 1.5.
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f ;
		if(audio.pitch >2.0f)
		{ 
			audio.pitch = 2.0f;
		}
		
        // Control 1 steers by tilting the phone; 2 uses the on-screen arrows.
        if (GetPreference("Control") == 1)
            UseAccelerometerControl();

        // Any steering input cuts drive to a third, so 1 becomes about 0.33.
        if(move == 0)
            speed = normalSpeed;
        else 
            speed = normalSpeed / 3 ;
        //turns on wheel torque and steering angle
        FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * speed;
        // For example, 600 / 2 * 1 gives 300 torque on each front wheel.
        FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * speed ;
		// Steering is limited to ±10 degrees.
		FrontLeftWheel.steerAngle = 10 * Input.GetAxis("Horizontal");
        FrontRightWheel.steerAngle = 10 * Input.GetAxis("Horizontal");
        
        rotateWheels();
        onCarRotation();
    }

    /// <summary>
    /// Uses accelerometer based control
    /// </summary>
    public void UseAccelerometerControl()
    {
        float acceleration = Input.acceleration.y;

        // Tilt within 0.1 counts as level; a y of 0.5 gives move -2.
        if (acceleration > 0.1f || acceleration < -0.1f)
            move = -4 * acceleration;
        else
            move = 0;

        debugText = move.ToString();

        // The sensitivity is stored as a percentage; a missing key means 100%.
        if (move != 0)
            transform.Rotate(new Vector3(0, acceleration * rotateSpeed * PlayerPrefs.GetInt("SensitivityOffset", 100) / 100f, 0));
        else 
            moveForward();
    }

    /// <summary>
    /// On car rotation.
    /// </summary>
    public void onCarRotation()
    {    

    }
		
    /// <summary>
    /// Rotates the wheels
    /// </summary>
    public void rotateWheels()
    {
        // Spin per frame is -2 × EngineRPM degrees, so 100 RPM turns each model 200 degrees.
        WheelObjectFrontLeft.transform.Rotate(new Vector3(0, 0, -2 * EngineRPM));
        WheelObjectFrontRight.transform.Rotate(new Vector3(0, 0, -2 * EngineRPM));
        WheelObjectBackLeft.transform.Rotate(new Vector3(0, 0, -2 * EngineRPM));
        WheelObjectBackRight.transform.Rotate(new Vector3(0, 0, -2 * EngineRPM));
    }

    /// <summary>
    /// Selects the gear according to the nitro state
    /// </summary>
    public void ShiftGears()
    {
        if (isNitro == true)
            CurrentGear = 3;
        else
            CurrentGear = 2;
    }

    /// <summary>
    /// Restarts the car.
    /// </summary>
    public void restartCar()
    {
 
    }

    /// <summary>
    /// Called when guies on screen render.
    /// </summary>
    public void OnGUI()
    {
        int arrowButtonSize = 100;

        // This needs an exact match on the model string.
        if (SystemInfo.deviceModel == "iPhone")
            arrowButtonSize = 70;

        // Arrows appear only when the saved value is 2; a missing key reads as 1.
        if (GetPreference("Control") == 2)
        {
            if (GUI.RepeatButton(new Rect(10, Screen.height - 150, arrowButtonSize, arrowButtonSize), leftArrow, ""))
            {
                moveLeft(); 
            } 

            if (GUI.RepeatButton(new Rect(Screen.width - arrowButtonSize - 10, Screen.height - 150, arrowButtonSize, arrowButtonSize), rightArrow, ""))
            {
                moveRight();                       
            }
        }

        if (GUI.Button(new Rect(Screen.width - 110, Screen.height - 250, 50, 50), btnNitro, ""))
        {
            startNitro();               
        }

        GUI.Label(new Rect(200, 300, 100, 50), debugText);
                
    }

    /// <summary>
    /// move forward the car.
    /// </summary>
    public void moveForward()
    {
        move = 0;
        isRepeatButtonClick = false;
    }

    /// <summary>
    /// move left the car.
    /// </summary>
    public void moveLeft()
    {
        transform.Rotate(new Vector3(0, -1 * rotateSpeed , 0));
        move = -1;
        isRepeatButtonClick = true;
    }

    /// <summary>
    /// move right the car.
    /// </summary>
    public void moveRight()
    {
        transform.Rotate(new Vector3(0, 1 * rotateSpeed , 0));

        move = 1;
        isRepeatButtonClick = true;
    }

    /// <summary>
    /// Called when car hit collider / Collider hit event.
    /// </summary>
    /// <param name='collision'>
    /// Collision.
    /// </param>
    public void OnCollisionEnter (Collision collision)
    {
        if (collision.contacts.Length > 0)
        {
            ContactPoint contact = collision.contacts[0];
            string contactName = contact.thisCollider.name;
        }
    }

    /// <summary>
    /// Starts the nitro.
    /// </summary>
    public void startNitro()
    {
        isNitro = true;
        // Each press schedules its own stopNitro, so a second press does not extend the first five
        // seconds.
        Invoke("stopNitro", 5f);
    }

    /// <summary>
    /// Stops the nitro.
    /// </summary>
    public void stopNitro()
    {
        isNitro = false;
    }

    #region Set and Get preference
    /// <summary>
    /// Gets the preference.
    /// </summary>
    /// <returns>
    /// Preference int value
    /// </returns>
    /// <param name='key'>
    /// Key.
    /// </param>
    public int GetPreference(string key)
    {
        // A missing key is saved as 1 first, so later reads return 1.
        if (!PlayerPrefs.HasKey(key))
            SetPreference(key, 1);
        
        return PlayerPrefs.GetInt(key);
    }

    /// <summary>
    /// Sets the preference.
    /// </summary>
    /// <param name='key'>
    /// Key.
    /// </param>
    public void SetPreference(string key, int v)
    {
        PlayerPrefs.SetInt(key, v);
    }
    #endregion
}
