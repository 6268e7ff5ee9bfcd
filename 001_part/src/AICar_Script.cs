/*
 * Drives an AI car around a track using Unity wheel colliders, steering and throttling toward a
 * chain of waypoints. Start picks the waypoint set from the "SelectedTrack" preference, scales
 * engine figures by speed, lowers the centre of mass and collects the waypoints. Once GameScript
 * reports the game started, each Update derives steering and throttle from the next waypoint,
 * computes engine RPM from the front wheels, shifts gears, sets engine pitch and applies torque
 * while this car's race-over flag is false. It then checks for a flipped or stuck car. Checkpoint
 * triggers are reported to GameScript, which also supplies the checkpoint used for resets.
 */
using UnityEngine;

[System.Serializable]

public class AICar_Script : MonoBehaviour {

	//engine
	public WheelCollider FrontLeftWheel;   
	public WheelCollider FrontRightWheel;   
	public float[] GearRatio;                       
	public int CurrentGear;                          
	
	/// <summary>
	/// Multiplies EngineTorque, MaxEngineRPM and MinEngineRPM once in Start; with speed 1.5, torque
	/// becomes 900 and max RPM 4500.
	/// </summary>
	public float speed;
	
	public float EngineTorque = 600.0f;          
	public float MaxEngineRPM = 3000.0f;       
	public float MinEngineRPM = 1000.0f;          
	private float EngineRPM;                      

	public GameObject[] waypointContainerArray;
	public GameObject waypointContainer;
	public UnityScript.Lang.Array waypoints;
	private int currentWaypoint;
	
	public int carId;

	private float inputSteer;
	private float inputTorque;
	public GameScript gameScript;
	private int lastKnownWayPoint = 0; 
	private Vector3 lastKnownWayPointAngle = Vector3.zero;
	/// <summary>
	/// Seconds the car has stayed tilted past the flip threshold.
	/// </summary>
	private float resetTimer;
    private bool isWrongWay;
    public Transform _transform;
	public bool trailRaceNoOpp;
	/// <summary>
	/// True while in contact with an object named BottomSurface.
	/// </summary>
	public bool TouchinBottom;
	
	public int AiCarIndex;
	
	public void Awake() {
		_transform = transform;
		// GetPreference stores 1 for a missing key, so an absent "Opponent" key counts as 1 and
		// leaves trailRaceNoOpp false.
		if (GetPreference("IsTrialRace") == 1 && GetPreference("Opponent") == 0)
			trailRaceNoOpp = true;
		if(gameObject.name == "AI_Car_1")
			AiCarIndex = 0;
		if(gameObject.name == "AI_Car_2")
			AiCarIndex = 1;
		if(gameObject.name == "AI_Car_3")
			AiCarIndex = 2;
	}
	
	public float OffTrackTimer;
	
	public void Start () {
		// The track index picks the waypoint container and is left as the starting waypoint index.
		currentWaypoint = GetPreference("SelectedTrack");
		waypointContainer = waypointContainerArray[currentWaypoint];
		// The main camera must carry a GameScript component.
		gameScript = (GameScript)Camera.main.GetComponent("GameScript");
		EngineTorque *= speed;
        MaxEngineRPM *= speed ;            
        MinEngineRPM *= speed ;           
      
		lastKnownWayPoint = 0;
		lastKnownWayPointAngle = Vector3.zero;
		// Lowering the centre of mass to y = -1.5 makes the car less likely to roll over in turns.
		Vector3 center = rigidbody.centerOfMass;
		center.y = -1.5f;
		rigidbody.centerOfMass = center;
		GetWaypoints ();
		lastKnownWayPointAngle = new Vector3(_transform.rotation.x , _transform.rotation.y , _transform.rotation.z);	
	}
	public Transform wayTransform;
    public Vector3 positionTowards;
    public Vector3 RelativeWaypointPosition;

	public void Update () {
		if(!gameScript.isGameStarted)
		return;
		// Drag grows with speed; at 50 units per second it is 0.2.
		rigidbody.drag = rigidbody.velocity.magnitude / 250;
		NavigateTowardsWaypoint();		
		if(CurrentGear > 5)
			CurrentGear = 5;
		// A zero ratio would divide by zero in the torque step, so RPM keeps its previous value.
		if(GearRatio[CurrentGear] != 0)
        	EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];                      
        
        ShiftGears (); 

        // Pitch runs from 1 at rest toward 2 at max RPM; 1500 of 3000 gives 1.5.
        audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1f ;

		if(audio.pitch > 2)
			audio.pitch = 2;		
		if(CurrentGear > 5)
			CurrentGear = 5;
		// Once this car's race is over, motor torque is no longer updated here.
		if(gameScript.aiCarReceOver[carId] == false) {
        		FrontLeftWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * inputTorque;
        		FrontRightWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * inputTorque;
        	}
        // inputSteer lies between -1 and 1, so the wheels turn at most 10 degrees.
        FrontLeftWheel.steerAngle = 10*inputSteer;
        FrontRightWheel.steerAngle = 10*inputSteer;
		
		Check_If_Car_Is_Flipped();
		Check_If_Car_Is_OffTrack();
	}
	
	public void Check_If_Car_Is_Flipped () {
        // A z tilt between 80 and 280 degrees counts as flipped. Two continuous seconds of this
        // triggers FlipCar.
        if   (_transform.localEulerAngles.z > 80)
        {
            if    (_transform.localEulerAngles.z < 280)
            {
                resetTimer += Time.deltaTime;
            }
            else
            {
                resetTimer = 0;
            }
        }
        else
        {
            resetTimer = 0;
        }
        
        if (resetTimer > 2)
        {
            FlipCar();
        }
	}
	public void Check_If_Car_Is_OffTrack () {
		Debug.Log("In Offtrack");
        // Being off the bottom surface and below 1 unit per second counts as stuck. After this
        // car's race is over, the timer keeps running regardless, so ResetCar fires about every
        // two seconds.
        if   (TouchinBottom == false && gameObject.rigidbody.velocity.magnitude < 1)
        {
                OffTrackTimer += Time.deltaTime;
        }
        else
        {
            if(gameScript.aiCarReceOver[AiCarIndex] != true)
                OffTrackTimer = 0;
			else
				OffTrackTimer += Time.deltaTime;
        }
        
        if (OffTrackTimer > 2)
        {
            ResetCar();
            OffTrackTimer = 0;
		Debug.Log("InOffTrackLimitReached");
        }
	}
	
	
	
	public void ResetCar () {
		string lastCheckedObjName = gameScript.GetLastCheckPoint(gameObject.name);
		// "0" means no checkpoint has been reached, and the car stays put.
		if(lastCheckedObjName == "0")
			return;
		GameObject lastCheckedObj = GameObject.Find(lastCheckedObjName);
		_transform.position = lastCheckedObj.transform.position;
		_transform.rotation = Quaternion.LookRotation(lastCheckedObj.transform.forward);
	}
	
	public void FlipCar () {
		// LookRotation keeps the heading but clears roll and pitch. The lift and zeroed velocities
		// let the car drop back onto its wheels.
		_transform.rotation = Quaternion.LookRotation(_transform.forward);
        _transform.position = _transform.position + Vector3.up * 0.5f;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        resetTimer = 0;
	}
	
	public void ShiftGears() {
        int TempGear;

        // Upshift picks the lowest gear whose left-wheel RPM stays under max. With ratios {4,3,2},
        // wheel RPM 900 and max 3000, gear 0 gives 3600 and gear 1 gives 2700, so gear 1 is
        // chosen. If no gear fits, the gear is unchanged.
        if (EngineRPM >= MaxEngineRPM)                 {
            TempGear = CurrentGear;                  
            for (int i = 0; i < GearRatio.Length; i++){           
                if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM) {
                    TempGear = i;
                    break;
                }
            }
            CurrentGear = TempGear;                      
        }

        if (EngineRPM <= MinEngineRPM){
            TempGear = CurrentGear;
          // Downshift searches from the highest gear down for the first one giving RPM above min.
          for (int j = GearRatio.Length-1; j >= 0; j--){          
                if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM ){
                    TempGear = j;
                    break;
                } 
            }
            CurrentGear = TempGear;
           if(CurrentGear >= GearRatio.Length)
			 CurrentGear = (int)GearRatio[GearRatio.Length-1];
        }
	}//ShiftGears()
	
	public void GetWaypoints () {
        // Child order in the hierarchy sets the waypoint order, and nested descendants are
        // included too.
        Component[] components = waypointContainer.GetComponentsInChildren(typeof(Transform));
        waypoints = new UnityScript.Lang.Array();
        foreach( Transform component in components) {
            if(component != waypointContainer.transform) {
                waypoints[waypoints.length] = component;
             }
          }
        }
        
    public void NavigateTowardsWaypoint()  {
        						 bool isGameOver = true;
        						 
        						 
        if(gameScript.aiCarReceOver[carId] == isGameOver) {
			// After the race ends, the target becomes waypoint 0 or 1 depending on carId, and
			// Break is scheduled two seconds later.
			if(carId > 1)
				currentWaypoint = 0;
			else
				currentWaypoint = 1;
			Invoke("Break", 2);
		}

		 wayTransform = (Transform)waypoints[currentWaypoint];

			// The target is flattened to the car's height so slopes do not skew steering.
			positionTowards = new Vector3(wayTransform.position.x ,_transform.position.y ,wayTransform.position.z);
			RelativeWaypointPosition = _transform.InverseTransformPoint(positionTowards);
			
			
		
	        // x divided by distance is the sine of the angle to the target. For a relative
	        // position of (1,0,4), steer is about 0.24.
	        inputSteer = RelativeWaypointPosition.x / RelativeWaypointPosition.magnitude;
	        
	        
	
	        if   (Mathf.Abs(inputSteer) < 0.5f)
	        {
	           // For (1,0,4) this gives 0.97 - 0.24 = 0.73. A target behind makes it negative. A
	           // steer of 0.5 or more cuts throttle entirely.
	           inputTorque = (RelativeWaypointPosition.z / RelativeWaypointPosition.magnitude - Mathf.Abs(inputSteer));
	        }
	        else
	        {
	        	inputTorque = 0;
	        }        
	         
	        //This checks if we've arrived (if the waypoints are close enough)
	        if   (RelativeWaypointPosition.magnitude < 25)
	        {
	           currentWaypoint++;
	        if   (currentWaypoint >= waypoints.length)
	           {
	              currentWaypoint = 0;
	           }
	        }
	          
	 lastKnownWayPoint = currentWaypoint;
	}
	
	public void resetCarPosition (bool wrongWayvalue) {
		isWrongWay = wrongWayvalue;
	}
	
	public void Break () {
		// A drag of 1000 effectively halts the car's motion.
		rigidbody.drag = 1000;
	}
	
	public int GetPreference(string key) {
        // A missing key is stored as 1 before being read.
        if(!PlayerPrefs.HasKey(key))
            SetPreference(key, 1);

        return PlayerPrefs.GetInt(key);
    }
    
    public void SetPreference(string key, int v) {
        PlayerPrefs.SetInt(key, v);
    }
    
    
    public void OnTriggerEnter (Collider other) {
    	// In an opponent-free trial race, all triggers are ignored, including BottomSurface.
    	if(trailRaceNoOpp)
			return;    
    	
        if(other.tag == "CheckPoint") {
            if(gameObject == null ) return;
            gameScript.AddCheckCount(gameObject , other.name);
        }
        if(other.name == "BottomSurface")
        {
        	TouchinBottom = true;
        }
     }
     
     public void OnCollisionEnter (Collision collision) {
     	if(collision.gameObject.name == "BottomSurface") {
     		TouchinBottom = true;
     		
     	}
     }
     
     public void OnCollisionExit (Collision collision) {
     	// Only collision exit clears the flag; trigger contact has no matching exit.
     	if(collision.gameObject.name == "BottomSurface") {
     		TouchinBottom = false;
     	}
     	
     }
     
     public float GetDistance (Transform cPoint) {
     	// Returns 0 when the car's transform is missing.
     	if(_transform == null )
     		return 0 ;
       	return Vector3.Distance(cPoint.position, _transform.position);
     }
}
