/*
 * Counts laps and keeps race time for four cars: slots 0 to 2 are AI or networked opponents
 * tracked in lapCounterArray, and slot 3 is the player, tracked by lapCount. OnTriggerEnter maps
 * the plate collider that crosses the line to its slot. The handlers report laps to GameScript,
 * record finishing order in Ranks and store times in totalTime. When the player completes the last
 * lap, single-player results go to GameScript.SetResultScreen and multiplayer results go into
 * Constants, after which Update keeps calling SendEndRaceMsg.
 */
using UnityEngine;
using System;

[Serializable]
public class FinishLineScript : MonoBehaviour
{
	GameScript gameScript;
	bool once = true;
	/// <summary>
	/// Finishing order as car slots, where 4 means no car has finished in that place. finishRank is
	/// the next free index.
	/// </summary>
	int[] Ranks = new int[4];
	
	int lapCount;
	/// <summary>
	/// Zero means the lap timer has not started; Update calls StartLap once the race begins.
	/// </summary>
	float startTime = 0;
	float ellapsedTime;
	int totalLapCount = 3;

	public GUISkin Skin;

	/// <summary>
	/// Set when the player crossed the line in reverse or the wrong way, which stops the next
	/// crossing from counting as a lap.
	/// </summary>
	bool isWrongWayState = false;
	
	float startingTime = 0;
	float timeSpend ;
	float fastestLapTime;

	public float[] totalTime = new float[4];
	public int[] lapCounterArray;
	int finishRank;

	public Texture2D lapTextBackground;
	public Texture2D timeTextBackground;

	string totalTimeString;

	float sizeFactor = 1; 
	string font = "DigitalFont_iPad";
	int left = - 5;
	int top;
	
	public virtual int GetLapCount (int index){
		return lapCounterArray[index];
	}
	
	public virtual int GetCurrentLap (){
		return lapCount;
	}

	public virtual void  Start (){
		gameScript = (GameScript)Camera.main.GetComponent("GameScript");
		isWrongWayState = false;

		lapCounterArray = new int[3];
		lapCounterArray[0] = 0;
		lapCounterArray[1] = 0;
		lapCounterArray[2] = 0;
		
		gameScript.SetLapCount(0, 0);
		gameScript.SetLapCount(1, 0);
		gameScript.SetLapCount(2, 0);
		gameScript.SetLapCount(3, 0);

		totalTime[0] = 0;
		totalTime[1] = 0;
		totalTime[2] = 0;
		totalTime[3] = 0;
		
		Ranks[0] = 4;
		Ranks[1] = 4;
		Ranks[2] = 4;
		Ranks[3] = 4;
		
		finishRank = 0; 
		
		if (Screen.width == 480) {
			sizeFactor = 1.75f;
			font = "DigitalFont_iPhone";
			top = 3;
			left = -3;
		}

		multiPlayer = GetPreference ("MultiPlayer");

		// Multiplayer races are one lap long.
		if(multiPlayer == 1)
			totalLapCount = 1;
	}
	
	public virtual void  Awake (){
		// Awake runs before Start, so the lap label begins at 1.
		lapCount = 1;
		totalTime[3] = 0;
	}
	
	public virtual void  OnGUI (){
		if (gameScript.isGameActive == false) {
			return;
		}
		
		GUI.skin = Skin;

		// Laps
		String lapCounterString = "LAP " + lapCount + " of " + totalLapCount;
		if (GetPreference ("IsTrialRace")==1) {
			lapCounterString = "TRIAL RACE";
		}

		GUI.DrawTexture(new Rect(0, 10, lapTextBackground.width/sizeFactor, lapTextBackground.height/sizeFactor), lapTextBackground);
		GUI.Label(new Rect(0 + left, 15 + top, lapTextBackground.width/sizeFactor, lapTextBackground.height/sizeFactor), lapCounterString, font);

		DisplayTime();
	}
	
	public virtual void  DisplayTime (){
		GUI.DrawTexture(new Rect(Screen.width - timeTextBackground.width/sizeFactor , 10, timeTextBackground.width/sizeFactor, timeTextBackground.height/sizeFactor), timeTextBackground);
		
		GUI.Label (new Rect(Screen.width - ((timeTextBackground.width/sizeFactor)-6+ left), 15 + top, timeTextBackground.width/sizeFactor, timeTextBackground.height/sizeFactor), totalTimeString, font);
	}
	
	/// <summary>
	/// Shows minutes, seconds and tenths, each padded to two digits. For 75.36, minutes is 1,
	/// seconds is 15 and 753.6 % 10 = 3.6, so it prints "01 : 15 : 03".
	/// </summary>
	public virtual String FormatTime (float time){
		int intTime = (int)time;
		int minutes = intTime / 60;
		int seconds = intTime % 60;
		float fraction = (time * 10);
		fraction %= 10;
				
		return String.Format ("{0:00} : {1:00} : {2:00}", minutes, seconds, (int)fraction); 
	}
	
	public virtual void  Update (){
		if (gameScript.isGameStarted == true && !gameScript.isGameOver) {
			if (startTime == 0) {
				StartLap ();
				startingTime = Time.time;

			}
			// While results are being calculated, both clocks stop advancing, so the displayed
			// time freezes.
			if (!gameScript.IsCalculatingResults) {				
				ellapsedTime = Time.time - startTime;
				timeSpend = Time.time - startingTime;
			}
		}
		
		totalTimeString = FormatTime (timeSpend);

		if (isSendingEndRaceMsg) {
			SendEndRaceMsg ();
		}
	}

	public virtual void  SendEndRaceMsg (){
		// Increments the message counter every frame until acknowledgements have arrived from all
		// players.
		if (Constants.GetEndRaceAckCount () != Constants.TotalPlayerCount) {
			Constants.msgSent++;
		}
	}

	public virtual void  StartLap (){
		gameScript.StartLapListener ();
		startTime = Time.time;		
	}
	
	public virtual void  OnTriggerEnter ( Collider other){
		Debug.Log (" Fnisih line triger" + other.name);
			
			//finish line for ai
		if (other.name == "AI_Plate_1" || other.name == "ServerCarPlate") {
			HandleAICarFinishLine (0);
		}
			
		if (other.name == "AI_Plate_2" || other.name == "Client1CarPlate") {
		 	HandleAICarFinishLine (1);
		}
			
		if (other.name == "AI_Plate_3" || other.name == "Client2CarPlate") {
			HandleAICarFinishLine (2);
		}
		
			//finish line for player		
		if (other.name == "Plate") {
			HandleUserCarFinishLine ();
		}
	}
	
	/// <summary>
	/// Each crossing adds a lap for that slot. In single player the car finishes when its count
	/// equals totalLapCount, so it is ranked once and its race time stored. Trial races only count
	/// laps.
	/// </summary>
	public virtual void  HandleAICarFinishLine ( int id){
		lapCounterArray[id] ++;
		gameScript.SetLapCount(id, lapCounterArray[id]);
		if (GetPreference ("IsTrialRace")==1) {
			return;
		}

		if (multiPlayer == 0) {
			if (lapCounterArray[id] == totalLapCount) {
			
				Ranks[finishRank++] = id;
				gameScript.aiCarReceOver[id] = true;
				totalTime[id] = Time.time - startingTime;
			}
		} else {
			Debug.Log ("Multi Player user race End");
		}
	}

	/// <summary>
	/// Missing keys default to 0 here, so IsTrialRace and MultiPlayer are off until something sets
	/// them.
	/// </summary>
	public virtual int GetPreference (string key)
	{
		if (!PlayerPrefs.HasKey(key)) {
			SetPreference(key, 0);
		}
		
		return PlayerPrefs.GetInt(key);
	}

	public virtual void SetPreference (string key, int v)
	{
		PlayerPrefs.SetInt (key, v);
	}
	
	public virtual void  HandleUserCarFinishLine (){
		bool initStatus = true;
		
		// A lap counts only when driving forward the right way, the previous crossing was not
		// in reverse or wrong way, and the player has not yet finished.
		if (gameScript.IsReverseGear () == !initStatus && gameScript.IsWrongWay () == !initStatus &&
			 isWrongWayState == false && once) {
			
			// Zero means no lap has been timed yet, so the first lap becomes the fastest.
			if (fastestLapTime == 0) {
				fastestLapTime = ellapsedTime;
			} else {
				if (ellapsedTime < fastestLapTime) {
					fastestLapTime = ellapsedTime;
				}
			}
			
			totalTime[3] = totalTime[3] + ellapsedTime;
			
			StartLap ();
			
			gameScript.SetLapCount (3, lapCount);
			
			// lapCount names the lap now being driven. With 3 laps, the third valid crossing makes
			// it 4, which triggers the finish below.
			lapCount ++;	
			if (GetPreference ("IsTrialRace")==1) {
				return;
			}
		}
		
		// Recorded after the lap check, so a crossing made in reverse or the wrong way stops the
		// next crossing from counting.
		if (gameScript.IsReverseGear () == initStatus || gameScript.IsWrongWay () == initStatus) {	
			isWrongWayState = true;
		} else {
			isWrongWayState = false;
		}

		// After the first completed lap, single player turns nitro on.
		if (lapCount == 2 && multiPlayer == 0) {
			gameScript.isNitroActive = true;
		}
		if (lapCount == totalLapCount + 1) {
			// Slot 3 is the player, and finishRank after the increment is the player's place; if
			// two AI cars finished first, it becomes 3. lapCount is pulled back so the label never
			// reads past the last lap.
			Ranks[finishRank++] = 3;
			lapCount = totalLapCount;
			
			if (finishRank > 4) {
				finishRank = 4;
			}
			
			Debug.Log ("about to Call set result");
			// once limits the results and the end-of-race signal to a single time.
			if (once) {

				if (multiPlayer == 0) {
					gameScript.SetResultScreen (Ranks, finishRank.ToString(), totalTime, FormatTime (fastestLapTime));
				} else {
					Constants.ranks				= Ranks;
					Constants.totalTime 		= totalTime;
					Debug.Log ("finish rank" + finishRank);
					Constants.fastestLap		= FormatTime (fastestLapTime);

				}

				isSendingEndRaceMsg = true;
				once = false;
			}
			
			print("TOTAL:" + totalTime[3]);
		}
	}

	public int intTime;

	public int minutes;
	public int seconds;
	public float fraction;

	public string timeText;

	/// <summary>
	/// 1 when the MultiPlayer preference is set; read in Start.
	/// </summary>
	public int multiPlayer;
	/// <summary>
	/// Set at the player's finish; Update then calls SendEndRaceMsg every frame.
	/// </summary>
	public bool isSendingEndRaceMsg;
	
}
