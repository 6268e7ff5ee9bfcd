/*
 * Runs one race scene. On load it reads saved preferences to choose the race mode, then builds the
 * selected track, the player car, the checkpoints, the waypoints and the coins. After that it
 * drives a countdown, the in-race HUD, the pause and settings windows and the results table
 * through immediate-mode GUI. Standings use four slots, 0 to 2 for the AI cars and 3 for the
 * player: SetLapCount and AddCheckCount feed them, and CalculatePosition re-sorts them on a timer
 * through chained lap, checkpoint and distance sorts. Self-rescheduling Invoke loops run the
 * countdown, the wrong-way alert and the blinking prompt, so a pause at time scale 0 freezes them
 * too. SetResultScreen ends the race: it snapshots the standings, saves the reward to PlayerPrefs
 * and shows the results three seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameScript : MonoBehaviour
{ 
	
	
	public int x;
	
	public int Y;
	
	public int randomIndex;
	
	/// <summary>
	/// Every Transform under the selected waypoint container, including the container's own;
	/// GetWaypoints filters that one out into wayPoints.
	/// </summary>
	public UnityScript.Lang.Array potentialWaypoints;
	
	/// <summary>
	/// Last checkpoint number reached per standings slot, kept as numeric strings because the sorts
	/// parse them; slots 0 to 2 are the AI cars, 3 the player, and "0" means none yet.
	/// </summary>
	public string[] LastCheckPoint;
	
	/// <summary>
	/// Laps per slot, written through SetLapCount; CalculatePosition sorts a clone, so these counts
	/// keep their slot order.
	/// </summary>
	public int[] LapCount;
	
	/// <summary>
	/// Fixed template of 1-based slot numbers "1" to "4"; each ranking pass starts by cloning it
	/// into pos.
	/// </summary>
	public string[] position;
	
	/// <summary>
	/// Display name per slot; the player's entry "My Car" is the exact text GetUserPosition and
	/// GetFinalUserPosition search for, so the position readout depends on it.
	/// </summary>
	public string[] Name;
	
	/// <summary>
	/// Names in current race order, rebuilt on every GUI event from pos by GetNameByPosition.
	/// </summary>
	public string[] positionName;
	
	/// <summary>
	/// Lap counts reordered along with pos during the latest ranking pass, so array[k] is the lap
	/// count of the car in place k+1.
	/// </summary>
	public int[] array;
	
	/// <summary>
	/// Current standings: pos[k] holds the 1-based slot of the car in place k+1. Example:
	/// {"4","1","2","3"} means the player leads.
	/// </summary>
	public string[] pos;
	
	public int hSliderWidth = 300;
	
	public Texture2D blackOut;
	
	public Texture2D[] HighLight_iPad;
	
	public int[] HighLightPosition_iPad;
	
	public Texture2D[] HighLight_iPhone;
	
	public int[] HighLightPosition_iPhone;
	
	public Texture2D[] HighLight_iPhone2x;
	
	public int[] HighLightPosition_iPhone2X;
	
	public string positionfont = "DigitalFont_iPad";
	
	public int left;
	
	public bool ShowResult;
	
	public Rect winRect;
	
	public Texture2D resultIPad;
	
	public Texture2D result_2x;
	
	public Texture2D resultIPhone;
	
	/// <summary>
	/// Final order passed to SetResultScreen: ranks[k] is the slot in place k+1, and 4 marks an
	/// empty row that the result table shows as dashes.
	/// </summary>
	public int[] ranks = new int[4];
	
	public Texture2D quit_Ipad;
	
	public Texture2D restart_Ipad;
	
	public Texture2D quit_Iphone;
	
	public Texture2D restart_Iphone;
	
	public GameCenter GameCenterScript;
	
	/// <summary>
	/// Checkpoint count per track, indexed by SelectedTrack; it sizes CheckPoints and tells
	/// NextCheckPoint when to wrap to the first.
	/// </summary>
	public int[] CheckPointCount;
	
	public int SelectedTrack;
	
	public string[] LeaderBoardId;
	
	public GameObject AICar1;
	
	public GameObject AICar2;
	
	public GameObject AICar3;
	
	public GameObject UserCar;
	
	public GameObject[] CheckPoints;
	
	public AICar_Script AICar1_Script;
	
	public AICar_Script AICar2_Script;
	
	public AICar_Script AICar3_Script;
	
	public GUISkin Skin;
	
	/// <summary>
	/// Countdown step, reset to 4 by SetScriptVariables and lowered once a second by Count; it
	/// indexes counterTextureArray, so that array needs at least five textures.
	/// </summary>
	public int counter;
	
	public bool isGameActive = false;
	
	public bool isGameStarted;
	
	public bool isGameOver;
	
	public bool isOptionOpen;
	
	/// <summary>
	/// Vertical margin under the result buttons. CreateResult sets it from the width bucket, and
	/// the other layouts read the value it last held, which is 0 before the first results draw.
	/// </summary>
	private float addHeight = 0;
	
	public bool[] aiCarReceOver;
	
	public bool isWrongWay;
	
	bool isReverseGear;
	
	public Texture2D popupTexture;
	
	public GameObject computerCarPrefabe;
	
	public Material[] skybox;
	
	public GameObject[] tracks;
	
	public Vector3[] trackPositions;

	public float[] trackAngles;
	
	public GameObject[] Cars;

	public Vector3 CarPosition;

	public Vector3[] CarPositions;

	/// <summary>
	/// Steering sensitivity multiplier; CreateSensitivityControl keeps it in step with the
	/// SensitivityOffset preference, which stores it multiplied by 100.
	/// </summary>
	public float SensitivityOffset = 1f;

	// ------------------------------------------
	// Interface Texture References
	// ------------------------------------------
	
	// General Game Interface
	
	public Texture2D btnQuit;
	
	public Texture2D btnRestart;
	
	public Texture2D btnResume;
	
	public Texture2D btnOption;
	
	public Texture2D btnBack;
	
	public Texture2D btnPause;
	
	public Texture2D on;
	
	public Texture2D off;
	
	public Texture2D joystick;
	
	public Texture2D accelerometer;
	
	public Texture2D back_iPhone;
	
	public Texture2D back_iPad;
	
	// Settings Interface
	
	Texture2D control_texture;
	
	private Texture2D effect_texture_on;
	
	public Texture2D sound_texture_on;
	
	// General Game Interface
	
	public Texture2D btnQuit_icon;
	
	public Texture2D btnRestart_icon;
	
	public Texture2D btnResume_icon;
	
	private string finishRank;

	public float[] totalTime = new float[4];
	
	private string fastestLapTime;
	
	private string totalLapCount;

	/// <summary>
	/// The pause and options windows share this rectangle, so switching between them keeps one
	/// full-screen area.
	/// </summary>
	Rect windowRect = new Rect(0, 0, Screen.width, Screen.height);

	Rect windowRect1 = new Rect(0, 0, Screen.width, Screen.height);

	public bool isGamePaused;

	/// <summary>
	/// Divisors for HUD and button sizes: 1 by default, and 2 and 1.65 on 480-pixel-wide screens,
	/// which shrinks textures that are drawn from their source size.
	/// </summary>
	float sizeFactor = 1f;

	float sizeFactorButton = 1f;

	//font style
	
	float coinTextOffset = 0f;
	
	//Font
	
	string font_heading = "SecondBoldFont";
	
	string font = "DigitalFont_white_iPad";
	
	string font_right = "DigitalFont_white_right_iPad";
	
	string font_normal = "Box_iPad";
	
	string helpWindowStyle = "GameLoading_iPad";

	bool showFinishWindow;
	
	public bool isNitroActive;
	
	public GameObject carGameObject;
	
	Car carScript;
	
	string finishMessage = "YOU LOST";

	public UnityScript.Lang.Array wayPoints;
	
	// Coin Properties
	
	public GameObject coinPrefeb;

	public GameObject[] waypointContainerArray;
	
	private GameObject waypointContainer;

	/// <summary>
	/// Lateral offsets a coin may take from its waypoint's x.
	/// </summary>
	int[] cointXAxisOffset;

	/// <summary>
	/// 1 for a trial race, read in Awake; GetPreference creates a missing key with the value 1.
	/// </summary>
	int isTrialRace;
	
	// Show Game Points
	bool showGamePoints = false;
	
	public Texture2D coinIconTexture;
	
	public Texture2D[] counterTextureArray_iPad;
	
	public Texture2D[] counterTextureArray_iPhone;
	
	/// <summary>
	/// Countdown textures for the current screen, chosen in SetScriptVariables.
	/// </summary>
	Texture2D[] counterTextureArray;

	float cashRewardBeforeGame;
	
	/// <summary>
	/// Each coin is worth 50: three coins make GetRaceCurrencyAmount return 150.
	/// </summary>
	float coinValue = 50f;
	
	/// <summary>
	/// Reward per finish, indexed directly by the parsed finish rank in CalculateScoreAndSave, so a
	/// rank of 4 needs at least five entries.
	/// </summary>
	public float[] positionRewardArray;
	
	//reward
	
	float coinReward;
	
	float positionReward;
	
	float raceReward;
	
	/// <summary>
	/// Coins picked up this race; SetScriptVariables resets it and CoinCollectListener raises it.
	/// </summary>
	int numberOfCoinCollected;
	
	bool isGUIActive = false;
	
	public float btnWidth;
	
	public float btnHeight;

	public float columnWidth;
	
	/// <summary>
	/// Size of each of the four waypoint bands that GenerateCoins places a coin in.
	/// </summary>
	public int wayPointsDistance;
	
	public int wayPointIndex;
	
	public Transform wayTransform;
	
	public GameObject cloneCoin;
	
	public Vector3 Coinposition;
	
	//Coin Position offset
	
	public int Coinoffset;
	
	/// <summary>
	/// Loop counters shared by the ranking sorts; they are fields, so each sort leaves them at
	/// their end values.
	/// </summary>
	public int i;
	
	public int j;
	
	public int n;
	
	public GameObject NextChkPoint;
	
	public float Distance1;
	
	public float Distance2;
	
	public string temp;
	
	public int temp1;
	
	/// <summary>
	/// Last place found for the player; it keeps the previous value when "My Car" is absent from
	/// the searched names.
	/// </summary>
	public int UserPosition;
	
	public string PositionString;
	
	/// <summary>
	/// Standings names frozen at the finish. GetNameByPosition returns a new array on each call, so
	/// later GUI updates of positionName leave this one unchanged.
	/// </summary>
	public string[] FinalpositionName;
	
	// Multi Player Stuff
	
	public int multiPlayer;
	
	/// <summary>
	/// Multiplayer result rows by place; empty names and zero times mark gaps that GetNameById and
	/// GetTimeById skip.
	/// </summary>
	public string[] PostionNameMultiPlayer;
	
	public float[] PostionTimeMultiPlayer;
	
	public Texture2D MultiPlayer_resultIPad;
	
	public Texture2D MultiPlayer_result_2x;
	
	public bool isQuitGame = false;
	
	public bool isQuiting = false;
	
	public Texture2D btnOk;
	
	public Texture2D btnCancel;
	
	public string OpponentName;
	
	public string OpponentTime;
	
	public bool IsOpponentRaceOver = false;
	
	public bool IsOpponentRaceOverPopUp = false;
	
	public bool IsCalculatingResults;
	
	public Texture2D LowBandWith;
	
	/// <summary>
	/// SetScriptVariables sets it to 1.25 on 960-pixel-wide screens.
	/// </summary>
	public float ratinaFactor = 1;
	
	public Texture2D[] HighLight;
	
	public Texture2D resultScreen;
	
	public Texture2D quit;
	
	public Texture2D restart;
	
	public Texture2D MultiPlayer_result;
	
	public string DevicePrefix;
	
	public string SettingsFont;
	
	public string ResultsPosFont;
	
	public string ResultsHeadFont;
	
	public int SizingFactorX = 1;
	
	public Texture2D btnHome;
	
	public Texture2D btnRestartGame;
	
	public Texture2D positionTextBackground;

	public bool featureAppHasShownUp;

	public bool isRemovingBanner = false;

	/// <summary>
	/// Slide offset of the low-bandwidth banner. The banner is drawn at y = offset minus banner
	/// height, so an offset of 0 hides it fully above the screen and an offset equal to the banner
	/// height brings its top edge to 0.
	/// </summary>
	public int LowBandWidthDropDownSpeed = 0;

	public Rect PositionTextRect;
	
	public Rect PositionNoRect;
	
	public Texture2D temp_h;
	
	public Texture2D temp_h_r;
	
	/// <summary>
	/// TapTextChange toggles it between empty and a prompt every 0.7 seconds, which makes the
	/// prompt blink.
	/// </summary>
	public string TapText = string.Empty;
	
	/// <summary>
	/// Runs before Start. It restores time scale to 1, because a pause may have left it at 0 before
	/// the scene was reloaded. It then reads the race mode and removes the three AI cars for a
	/// trial race with no opponent or for multiplayer.
	/// </summary>
	public virtual void Awake ()
	{
		isGUIActive = false;
		Time.timeScale = 1.0f;
		isTrialRace = GetPreference("IsTrialRace");
		multiPlayer = GetPreference("MultiPlayer");
		if ((isTrialRace == 1 && GetPreference("Opponent") == 0) || multiPlayer == 1) {
			Destroy(AICar1);
			Destroy(AICar2);
			Destroy(AICar3);
		}
		// multiPlayer is cleared after the AI cars are handled, so Start and the GUI take the
		// single-player paths unless another component sets this public field later.
		multiPlayer = 0;
	}
	
	// Use this for initialization
	public virtual void Start()
	{		
		// Starts a loop that re-invokes itself every second for the life of the scene; the alert
		// only sounds once isGameActive is set.
		WrongWayAlert();
		featureAppHasShownUp = false;
		// Found on the main camera by component name; the string form of GetComponent returns null
		// when no such component is attached.
		GameCenterScript = (GameCenter)Camera.main.GetComponent("GameCenter");
		// Must come first: the standings arrays, names and coin offsets it creates are read by the
		// ranking timer, the GUI and GenerateCoins.
		InitializeArrays();
		InitializeTextures();
		// Standings are ranked only when opponents exist, the inverse of the trial-race test in
		// Awake. The first ranking runs half a second in, then every 1.75 seconds.
		if (isTrialRace != 1 || GetPreference("Opponent") != 0)
			InvokeRepeating("CalculatePosition", 0.5f, 1.75f);
		
		TapTextChange();
		Invoke("SetGUIAsActive", .5f);
		
		// The player's car always takes grid index 3 of CarPositions.
		if (multiPlayer == 0)
			CreateCar(3);
		// CreateTrack sets SelectedTrack, which CreateCheckPoints needs to size the checkpoint
		// array, so this order matters.
		CreateTrack();
		CreateCheckPoints();
		// Handles to the AI cars' scripts; GetDistance uses them to measure how far each AI car is
		// from its next checkpoint.
		AICar1_Script = (AICar_Script)AICar1.GetComponent("AICar_Script");
		AICar2_Script = (AICar_Script)AICar2.GetComponent("AICar_Script");
		AICar3_Script = (AICar_Script)AICar3.GetComponent("AICar_Script");
		// Balance before the race; GetCashReward creates it as 0 when missing.
		cashRewardBeforeGame = GetCashReward();
		// The track index picks the waypoint container. GetWaypoints must follow it and must run
		// before GenerateCoins.
		waypointContainer = waypointContainerArray[GetPreference("SelectedTrack")];
		GetWaypoints();
		// Resets the countdown, the coin count and the game-over flags, and picks the
		// screen-specific fonts and countdown textures.
		SetScriptVariables();
		
		left = -5;
		
		RenderSettings.skybox = GetSkybox();
		
		// Background index 0 to 3 gives the analytics parameter a name; any other value sends an
		// empty string.
		int value = GetPreference("SelectedBackground");
		string background = string.Empty;
		if (value == 0)
			background = "Alpine";
		if (value == 1)
			background = "GrandCanion";
		if (value == 2)
			background = "Stadium";
		if (value == 3)
			background = "CityScape";
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("Background", background);
		FlurryBinding.logEventWithParameters("Selected Background", parameters, false);
		// Places this lap's coins; GenerateCoins itself skips trial races.
		GenerateCoins();
		if (GetPreference("ShowHelpScreen") == 0) {
		}
	}
	
    /// <summary>
    /// Buckets the screen width into 480, 800 or 1024 and loads device textures from the Resources
    /// folder named by the bucket, plus shared ones from common. Example: a 1024-wide screen gives
    /// DevicePrefix "1024/1024_", so the highlight loads "1024/1024_highlighted". The result screen
    /// uses a multiplayer image, or a separate image when the raw width is above 1024. A resource
    /// that is missing loads as null.
    /// </summary>
    public virtual void InitializeTextures()
	{
		int screenWidth = 480;
		if(Screen.width < 800)
			screenWidth = 480;
		else if(Screen.width >= 800 && Screen.width < 1024)
			screenWidth = 800;
		else if(Screen.width >= 1024)
			screenWidth = 1024;
		DevicePrefix = screenWidth + "/" + screenWidth + "_";
		// The middle case is in effect screenWidth == 800; only the smallest bucket changes
		// positionfont.
		if(screenWidth < 800)
		{
			SettingsFont = "NormalFont_iPhone";
			ResultsHeadFont = "ResultPosition_Iphone";
			ResultsPosFont = "ResultStyle_Iphone";
			positionfont="DigitalFont_iPhone";
		}
		else if(screenWidth == 800 && screenWidth < 1024)
		{
			SettingsFont = "NormalFont_iPad";
			ResultsHeadFont = "ResultPosition_Iphone";
			ResultsPosFont = "ResultStyle_Iphone";
		}
		else
		{
			SettingsFont = "NormalFont_iPad";
			ResultsHeadFont = "ResultPosition_IPad";
			ResultsPosFont = "ResultStyle_IPad";
		}
		
		// Only the highlight loads are guarded: an exception there is logged and the rest of the
		// loading continues.
		try{
			HighLight = new Texture2D[2];
			HighLight[0] = (Texture2D)Resources.Load(DevicePrefix + "highlighted");
			HighLight[1] = (Texture2D)Resources.Load(DevicePrefix + "highlighted_round");
		}
		catch (System.Exception e)
		{
			Debug.Log("ERROR: " + e.Message);
		}
		// Result Screen
		if (multiPlayer == 1)
			resultScreen = (Texture2D)Resources.Load(DevicePrefix + "MultiPlayer_endscreen");
		else if(Screen.width > 1024)
			resultScreen = (Texture2D)Resources.Load(DevicePrefix + "endscreen1");
		else
			resultScreen = (Texture2D)Resources.Load(DevicePrefix + "endscreen");
		
		// loading
		blackOut = (Texture2D)Resources.Load("common/" + "loader");
		
		// buttons
		btnQuit = (Texture2D)Resources.Load("common/" + "home");
		
		btnRestart = (Texture2D)Resources.Load("common/" + "restart");

		btnHome = (Texture2D)Resources.Load(DevicePrefix + "home");
		
		btnRestartGame = (Texture2D)Resources.Load(DevicePrefix + "restart");

		btnResume = (Texture2D)Resources.Load("common/" + "resume");
		
		btnOption = (Texture2D)Resources.Load("common/" + "option");

		btnPause = (Texture2D)Resources.Load("common/" + "pause");
		
		//Taps
		
		coinIconTexture = (Texture2D)Resources.Load("common/" + "coinbg");
		positionTextBackground = (Texture2D)Resources.Load("common/" + "positionbg");
		//Settings Interface
		
		on = (Texture2D)Resources.Load(DevicePrefix + "on");
		
		off = (Texture2D)Resources.Load(DevicePrefix + "off");

		btnBack = (Texture2D)Resources.Load(DevicePrefix + "back");

		joystick = (Texture2D)Resources.Load(DevicePrefix + "joystick");
        
		accelerometer = (Texture2D)Resources.Load(DevicePrefix + "accelerometer");
	}

	/// <summary>
	/// Sets up the four standings slots in a fixed order, 0 to 2 for the AI cars and 3 for the
	/// player, and every array here follows that order. All slots start at lap 0, at checkpoint "0"
	/// and in places 1 to 4.
	/// </summary>
	public virtual void InitializeArrays()
	{LeaderBoardId = new string[4];

		LeaderBoardId[0] = "LEADERBOARD_ID_TRACK1";
		LeaderBoardId[1] = "LEADERBOARD_ID_TRACK2";
		LeaderBoardId[2] = "LEADERBOARD_ID_TRACK3";
		LeaderBoardId[3] = "LEADERBOARD_ID_TRACK4";

		LastCheckPoint = new string[4];

		LastCheckPoint[0] = "0";
		
		LastCheckPoint[1] = "0";
		
		LastCheckPoint[2] = "0";
		
		LastCheckPoint[3] = "0";
		
		position = new string[4];
		
		position[0] = "1";
		
		position[1] = "2";
		
		position[2] = "3";
		
		position[3] = "4";
		
		pos = new string[4];
		
		pos[0] = "1";
		
		pos[1] = "2";
		
		pos[2] = "3";
		
		pos[3] = "4";
		
		Name = new string[4];
		
		Name[0] = "Keigo";
		
		Name[1] = "Peter";
		
		Name[2] = "John";
		
		Name[3]="My Car";
		LapCount = new int[4];
		
		LapCount[0] = 0;
		
		LapCount[1] = 0;
		
		LapCount[2] = 0;
		
		LapCount[3] = 0;
		
		array = new int[4];
		
		array[0] = 0;
		
		array[1] = 0;
		
		array[2] = 0;
		
		array[3] = 0;
		
		aiCarReceOver = new bool[3];
		
		aiCarReceOver[0] = false;
		
		aiCarReceOver[1] = false;
		
		aiCarReceOver[2] = false;
		
		cointXAxisOffset = new int[3];
		
		cointXAxisOffset[0] = -20;
		
		cointXAxisOffset[1] = 0;
		
		cointXAxisOffset[2] = 20;
	}

	/// <summary>
	/// Looks up checkpoints by object name: CheckPoints[k] is the scene object named k+1, so a
	/// track with 8 checkpoints needs objects "1" to "8". A missing name leaves a null entry, and
	/// NextCheckPoint can return it.
	/// </summary>
	public virtual void CreateCheckPoints()
	{
		CheckPoints = new GameObject[CheckPointCount[SelectedTrack]];
		
		for (int i = 0; i<CheckPointCount[SelectedTrack]; i++)
		{
			CheckPoints[i] = GameObject.Find((i + 1).ToString());
		}
	}
	
    /// <summary>
    /// Ends the race. It freezes the standings names and sets isGameOver, which stops
    /// CalculatePosition and blocks pausing. It then saves the reward and shows the results three
    /// seconds later. rank must parse as an integer, and totalTimes is read by slot.
    /// </summary>
    public virtual void SetResultScreen(int[] Ranks, string rank, float[] totalTimes, string bestLap)
	{
		FinalpositionName = positionName;
		Debug.Log("InResult");
		ranks = Ranks;
		carScript.GameOverListener();
		isGameOver = true;
		finishRank = rank;
		totalTime = totalTimes;
		fastestLapTime = bestLap;
		// Slot 3 holds the player's total time.
		StoreScore(FormatTime(totalTimes[3]));
		showFinishWindow = false;
		isNitroActive = false;
		
		CalculateScoreAndSave();
		// Invoke runs on scaled time; PauseGame returns early once isGameOver is set, so this
		// delay cannot be stretched by pausing.
		Invoke("ShowFinishPopUp", 3f);
	}
	
    /// <summary>
    /// Formats seconds as "mm : ss : t", where the last field is tenths. Example: 125.37 gives
    /// minutes 2, seconds 5, and fraction 1253.7 % 10 = 3.7, whose whole tenths give "02 : 05 : 03".
    /// </summary>
    public virtual string FormatTime(float time)
	{
		// Minutes are not capped at 59: 3725 seconds gives "62 : 05 : 00". The last field is a
		// single truncated digit from 0 to 9, padded to two places.
		int intTime  = (int)time;
		int minutes  = intTime/60;
		int seconds = intTime%60;

		float fraction = time*10;
		fraction %= 10;

		string returnValue = string.Format ("{0:00} : {1:00} : {2:00}", minutes, seconds, (int)fraction );
		
		return returnValue;
	}
	
    /// <summary>
    /// The race total is coins plus finish reward, but here only the finish reward is added to the
    /// stored balance. Example: 3 coins give coinReward 150; if positionRewardArray[rank] is 500,
    /// raceReward is 650 and the saved balance grows by 500. int.Parse throws if finishRank is not
    /// a plain integer.
    /// </summary>
    public virtual void CalculateScoreAndSave()
	{
		int rank = (int.Parse(finishRank));
		
		coinReward = GetRaceCurrencyAmount();
		
		positionReward = positionRewardArray[rank];
		
		raceReward = coinReward + positionReward;
		
		AddVartualCurrencyAmount(positionReward);
	}
	
    /// <summary>
    /// Prints the formatted time and nothing else; no score is sent anywhere from here.
    /// </summary>
    public virtual void StoreScore(string time)
	{
		print("game"+time);
	}
	
    /// <summary>
    /// Finds the audio object by the name AudioListener and passes the flag to SetMute, so true
    /// mutes.
    /// </summary>
    public virtual void SetAudioListenerActive(bool isMuted)
	{
		BackgroundAudioScript backgroundAudioScript = (BackgroundAudioScript)GameObject.Find("AudioListener").GetComponent("BackgroundAudioScript");
		backgroundAudioScript.SetMute(isMuted);
	}
	
    public virtual bool IsGameOver()
	{
		return isGameOver;
	}
	
    public virtual void SetWrongWay(bool status)
	{
		isWrongWay = status;
	}
	
    public virtual bool IsWrongWay()
	{
		return isWrongWay;
	}
	
    public virtual void SetReverseGear(bool status)
	{
		isReverseGear = status;
	}
	
    public virtual bool IsReverseGear()
	{
		return isReverseGear;
	}
	
    public virtual void SetGUIAsActive()
	{
		isGUIActive = true;
	}
	
    /// <summary>
    /// Resets the per-race flags, sets counter to 4 for the countdown and defaults to the larger
    /// countdown textures. Only exact widths are matched. A width of 480 switches to the small
    /// textures, halved HUD sizes and small fonts. A width of 960 changes only the help style and
    /// ratinaFactor.
    /// </summary>
    public virtual void SetScriptVariables()
	{
		counterTextureArray = counterTextureArray_iPad;
		
		isGameStarted = false;
		numberOfCoinCollected= 0;
		isGameOver = false;
		showFinishWindow = false;
		showGamePoints = false;
		counter = 4;
		if (Screen.width == 480)
		{
			counterTextureArray = counterTextureArray_iPhone;
			
			sizeFactorButton = 1.65f;
			
			sizeFactor = 2f;
			
			font_heading = "SecondBoldFont_iPhone";
			
			font = "DigitalFont_white_iPhone";
			
			font_right = "DigitalFont_white_right_iPhone";
			
			font_normal = "Box_iPhone";
			
			coinTextOffset = 5f;
			
			helpWindowStyle = "GameLoading_iPhone";
		}
		if (Screen.width == 960)
		{
			helpWindowStyle = "GameLoading_iPhone2x";
			ratinaFactor = 1.25f;
		}
	}
	
    /// <summary>
    /// These audio helpers go through carScript, which CreateCar sets, so they need the player car
    /// to exist.
    /// </summary>
    public virtual void PauseAudio()
	{
		carScript.PauseAudio();
	}
	
    public virtual void ResumeAudio()
	{
		carScript.ResumeAudio();
	}
	
    public virtual void PlayButtonClickAudio()
	{
		carScript.ButtonClickListener();
		
	}
	
	
    /// <summary>
    /// Instantiates the selected track prefab at its stored position and turns it about the y axis
    /// by its stored angle, so tracks, trackPositions and trackAngles must share indexes. Analytics
    /// receive the 1-based track number, in single player only.
    /// </summary>
    public virtual void CreateTrack()
	{
		// Create Scene Back Ground
		SelectedTrack = GetPreference("SelectedTrack");
		GameObject go = (GameObject)Instantiate(tracks[SelectedTrack], trackPositions[SelectedTrack], Quaternion.identity);
		go.transform.Rotate(new Vector3(0,trackAngles[SelectedTrack],0));
		
		if(multiPlayer == 0)
		{
			// Game  Analytics
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("Track", (SelectedTrack + 1).ToString());
			
			FlurryBinding.logEventWithParameters("Selected Track", parameters, false);
		}
	}
	
    /// <summary>
    /// Spawns the selected car prefab at the given grid index and keeps its Car script in
    /// carScript, which the audio, wrong-way and result code use. Car index 0 to 2 gives the
    /// analytics parameter a name; any other index sends null. In multiplayer the race is armed
    /// here at once; in single player OnGUI arms it on its first pass.
    /// </summary>
    public virtual GameObject CreateCar(int PositionIndex)
	{
		int selectedCar = GetPreference("SelectedCar");

		carGameObject = (GameObject)Instantiate(Cars[selectedCar], CarPositions[PositionIndex],Quaternion.identity);
		carScript = (Car)carGameObject.GetComponent("Car");
		
		string car = null;
		if (selectedCar == 0)
        {
            car = "Nissan";
        }
        
		if (selectedCar == 1)
        {
            car = "Ferrari";
        }
        
		if (selectedCar == 2)
        {
            car = "Porsche";
        }
		
		
        Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("Car model", car);
		FlurryBinding.logEventWithParameters("Selected Car", parameters, false);
		if (multiPlayer == 1)
			SetGameAsActive();
		return carGameObject;
	}
	
    public virtual GameObject GetCarObject()
	{
		return carGameObject;
	}
	
    /// <summary>
    /// Countdown tick, first run four seconds after SetGameAsActive. Starting from counter 4, ticks
    /// at 4, 5, 6 and 7 seconds take it to 3, 2, 1 and 0. The tick at 8 seconds finds it below 1
    /// and starts the race. Meanwhile OnGUI shows counterTextureArray[counter], and a pause holds
    /// the countdown because Invoke uses scaled time.
    /// </summary>
    public virtual void Count()
	{
		if (counter < 1)
        {
            isGameStarted = true;
        }
		else
		{
			counter --;
			Invoke("Count", 1f);
		}
		
	}
	
    /// <summary>
    /// Checked once a second. While the race is active, it plays the wrong-way clip if the car
    /// faces the wrong way and the game is not paused, and stops the clip otherwise. The schedule
    /// repeats even before the race becomes active.
    /// </summary>
    public virtual void WrongWayAlert()
	{
		bool yes = true;
		if (isGameActive)
		{
			if ((isWrongWay == yes) && !isGamePaused)
			{
				carScript.PlayWrongWayAlertClip();
			}
			else
			{
				carScript.StopWrongWayAlertClip();
			}
		}
		
		Invoke("WrongWayAlert", 1f);
	}
	
    /// <summary>
    /// Arms the race: it notifies the car, schedules the countdown and marks the help screen as
    /// seen. isGameActive is set here, so OnGUI calls this only once per race.
    /// </summary>
    public virtual void SetGameAsActive()
	{
		carScript.GameActiveListener();
		Invoke("Count", 4.0f);
		isGameActive = true;
		SetPreference("ShowHelpScreen", 0);
	}
	
    /// <summary>
    /// One step of sliding the banner back up, one unit per call. While the offset is at least
    /// minus the banner height it is lowered; once it falls below that, SetBannerRemoved is
    /// scheduled ten seconds later. Example with a 60-pixel banner: from offset 60 it takes 121
    /// calls to reach -61.
    /// </summary>
    public virtual void LowBandWidthRemoveBanner()
	{
		Debug.Log("Remove Banner");
		isRemovingBanner = true;
		if(0 - LowBandWith.height <= LowBandWidthDropDownSpeed)
		{
			Debug.Log(0 - LowBandWith.height + "," + LowBandWidthDropDownSpeed);
			LowBandWidthDropDownSpeed--;
			Debug.Log("Removeing Banner");
		}
		else
		{
			Invoke("SetBannerRemoved",10);
		}
	}
	
    /// <summary>
    /// Stops only the pending banner removals; the race's other timers keep running.
    /// </summary>
    public virtual void SetBannerRemoved()
	{
		CancelInvoke("LowBandWidthRemoveBanner");
		isRemovingBanner = false;
	}
	
    /// <summary>
    /// Drawn once per GUI event. When the quit prompt is open, it replaces all other in-race
    /// drawing. Otherwise the countdown or the pause button and multiplayer popups are drawn, then
    /// the pause and options windows, the coin counter and the banner, in that order. Window ids
    /// are fixed: 0 for popups, 1 for pause, 2 for results and 3 for options.
    /// </summary>
    public virtual void OnGUI()
	{
        bool yes = true;

		
        
		
		
		GUI.skin = Skin;
		
		// The position HUD appears outside trial races, and in trial races whose Opponent
		// preference is 1.
		if((isTrialRace == 1 && GetPreference("Opponent") == 1) || isTrialRace == 0)
		{
			PositionTextRect = new Rect(0, 80 / sizeFactorButton, positionTextBackground.width / sizeFactor, positionTextBackground.height / sizeFactor);
			// The text sits 15 plus left pixels from the edge; Start sets left to -5, which gives
			// 10.
			PositionNoRect = new Rect((15+left), (90+coinTextOffset)/sizeFactorButton, positionTextBackground.width / sizeFactor, positionTextBackground.height / sizeFactor);
			GUI.DrawTexture(PositionTextRect,positionTextBackground);
			GUI.Label(PositionNoRect, "POSITION : " + GetUserPosition(), positionfont);
		}
        // Rebuilt on each pass from pos; SetResultScreen snapshots this array at the finish.
        positionName = GetNameByPosition();
        if (ShowResult)
		{
			// The featured-app request is made at most once per scene load, and only while ads
			// have not been removed.
			if(GetPreference("IsAdsRemoved") == 0 && !featureAppHasShownUp)
			{
				TapjoyPlugin.GetFeaturedApp();
				featureAppHasShownUp = true;
			}
			ShowResultScreen();
		}
		
		
		// While the quit prompt is open, the blackout and the prompt window replace everything
		// else.
		if (isQuitGame)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackOut);
			windowRect1 = GUI.Window(0, new Rect((Screen.width - popupTexture.width) / 2, (Screen.height - popupTexture.height) / 2, popupTexture.width, popupTexture.height), windowId => CreateGameQuitPopUp(), popupTexture, string.Empty);
		}
		else
		{
			// Single player arms the race on the first GUI pass; isGameActive keeps this to a
			// single call.
			if(multiPlayer == 0 && !isGameActive )
				SetGameAsActive();
			if (isGameOver == yes)
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackOut);
			}
			if (!isGameStarted)
			{
				// The countdown image fills the screen until Count sets isGameStarted.
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), counterTextureArray[counter]);
			}
			else
			{
				if (multiPlayer == 0)
				{
					// The click counts only when neither the pause window nor the options window
					// is open.
					if (GUI.Button(new Rect((200f / sizeFactorButton), 10, btnPause.width / sizeFactorButton, btnPause.height / sizeFactorButton), btnPause, string.Empty) && !isGamePaused && !isOptionOpen)
					{
						PlayButtonClickAudio();
						PauseGame();
					}
				}
				else
				{
					if (GUI.Button(new Rect((200f / sizeFactorButton), 10, btnQuit_icon.width / sizeFactorButton, btnQuit_icon.height / sizeFactorButton), btnQuit_icon, string.Empty) && !isGamePaused && !isOptionOpen)
					{
						PlayButtonClickAudio();
						isQuitGame = true;
					}
					// When no other players remain, the opponent-quit popup appears, unless this
					// player is already quitting, has finished, or the opponent has finished.
					if (Constants.TotalPlayerCount - Constants.QuitCount < 1 && !isQuiting && !isGameOver && !IsOpponentRaceOver)
					{
						windowRect1 = GUI.Window(0, new Rect((Screen.width - popupTexture.width) / 2, (Screen.height - popupTexture.height) / 2, popupTexture.width, popupTexture.height), windowId => CreateOpponentQuitPopUp(), popupTexture, string.Empty);
					}
					if (IsOpponentRaceOverPopUp)
						windowRect1 = GUI.Window(0, new Rect((Screen.width - popupTexture.width) / 2, (Screen.height - popupTexture.height) / 2, popupTexture.width, popupTexture.height), windowId => CreateOpponentRaceOverPopUp(), popupTexture, string.Empty);
					if (IsCalculatingResults)
					{
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackOut);
						windowRect1 = GUI.Window(0, new Rect((Screen.width - popupTexture.width) / 2, (Screen.height - popupTexture.height) / 2, popupTexture.width, popupTexture.height), windowId => CreateGameOverPopUp(), popupTexture, string.Empty);
					}
                    Debug.Log("Constants.MultiPlayerLowBandwdith" + Constants.MultiPlayerLowBandwdith);
					
					
				}
			}
				
				
			// Pause and options share windowRect; ControlOption and the settings Back button
			// switch between the two without changing the paused time scale.
			if (isGamePaused)
				windowRect = GUI.Window(1, windowRect, OnPauseWindow, string.Empty);
			if (isOptionOpen)
				windowRect = GUI.Window(3, windowRect, windowId => OnControlOptionWindow(), string.Empty);
			if (multiPlayer == 0)
			{
				// The coin counter is anchored to the right edge at x = width minus icon width /
				// sizeFactorButton / 1.5. Example: a 150-pixel icon on a 1024-wide screen with
				// factor 1 sits at x 924.
				GUI.DrawTexture(new Rect(Screen.width - coinIconTexture.width / sizeFactorButton / 1.5f, (80f) / sizeFactorButton, coinIconTexture.width / sizeFactor, coinIconTexture.height / sizeFactor), coinIconTexture);
				GUI.Label(new Rect(Screen.width - coinIconTexture.width / sizeFactorButton / 1.5f + 60 / sizeFactor, (90 + coinTextOffset) / sizeFactorButton, coinIconTexture.width / sizeFactor, coinIconTexture.height / sizeFactor), GetRaceCurrencyAmount().ToString(), font);
			}
			if (Constants.MultiPlayerLowBandwdith)
			{
				Debug.Log((0 - LowBandWith.height + LowBandWidthDropDownSpeed).ToString());
				// Slides the banner down one unit per GUI event until its top edge reaches y = 0.
				// After that it keeps one LowBandWidthRemoveBanner call scheduled.
				if(0 - LowBandWith.height + LowBandWidthDropDownSpeed < 0 && !isRemovingBanner)
				{
					Debug.Log("ShowingAd");
					LowBandWidthDropDownSpeed++;
				}
				else if(0 - LowBandWith.height + LowBandWidthDropDownSpeed >= 0 || isRemovingBanner)
				{
					// The IsInvoking check keeps at most one removal step pending, so steps come
					// five seconds apart rather than once per GUI event.
					if (!IsInvoking("LowBandWidthRemoveBanner"))
						Invoke("LowBandWidthRemoveBanner",5);
				}
				Debug.Log("inlowbandwidth display");
				// Centered horizontally, with its top at offset minus height, the same value the
				// tests above compare with 0.
				GUI.DrawTexture(new Rect((Screen.width - LowBandWith.width) / 2, 0 - LowBandWith.height + LowBandWidthDropDownSpeed, LowBandWith.width, LowBandWith.height), LowBandWith);
			}
		}
	}
	

    /// <summary>
    /// Runs on every GUI pass while ShowResult is set, so the media player is stopped again each
    /// time. The results window is placed at the top-left, sized to the result texture.
    /// </summary>
    public virtual void ShowResultScreen()
	{
		MediaPlayerBinding.stop();
		winRect = new Rect(0, 0, resultScreen.width, resultScreen.height);
		
		winRect = GUI.Window(2, winRect, windowId => CreateResult(), resultScreen, string.Empty);
	}
	
    /// <summary>
    /// Self-rescheduling blink on scaled time: the prompt shows for 0.7 seconds, then stays empty
    /// for 0.7 seconds.
    /// </summary>
    public virtual void TapTextChange()
	{
		if (TapText == string.Empty)
			TapText = "Tap to Continue...";
		else
			TapText = string.Empty;
		Invoke("TapTextChange", 0.7f);
	}
	
    /// <summary>
    /// Handles the opponent finishing first. Time is frozen, the tabulating popup gives way to the
    /// lost popup, and the opponent's time text is kept for display. CreateOpponentRaceOverPopUp
    /// later parses that text with float.Parse, which throws on non-numeric text.
    /// </summary>
    public virtual void SetOpponentWon(string name, string time)
	{
		Time.timeScale = 0;
		OpponentName = name;
		OpponentTime = time;
		IsCalculatingResults = false;
		IsOpponentRaceOver = true;
		IsOpponentRaceOverPopUp = true;
	}

	int testint;
	public int xx, yy;
	public string UserName;
	
    /// <summary>
    /// Two buttons are centered with a 20-pixel gap between them. With a 400-wide popup and
    /// 100-wide buttons, OK sits at x 90 and Cancel at x 210, both 40 pixels plus their height
    /// above the bottom. Cancel only closes the prompt.
    /// </summary>
    public virtual void CreateGameQuitPopUp()
	{
        GUI.Label(new Rect(0, 0, popupTexture.width, popupTexture.height), "Do you want to quit the race", "PopUp_Ipad");
        if (GUI.Button(new Rect((popupTexture.width - 2 * btnOk.width - 20) / 2, popupTexture.height - btnOk.height - 40, btnOk.width, btnOk.height), btnOk, string.Empty))
        {
            isQuitGame = false;
            QuitGame();
        }
        if (GUI.Button(new Rect((popupTexture.width - 2 * btnCancel.width - 20) / 2 + btnCancel.width + 20, popupTexture.height - btnCancel.height - 40, btnCancel.width, btnCancel.height), btnCancel, string.Empty))
        {
            isQuitGame = false;
            
        }
    }
	
    public virtual void CreateGameOverPopUp()
	{
		GUI.Label(new Rect(0, 0, popupTexture.width, popupTexture.height), "Game Over \n Tabulating result, Please wait", "PopUp_Ipad");
	}
	
    /// <summary>
    /// Sets time scale to 0 each time it is drawn. OK sets QuitCount to -2, which makes
    /// TotalPlayerCount - QuitCount at least 2 for any non-negative player count, so OnGUI stops
    /// showing this popup; then the game quits.
    /// </summary>
    public virtual void CreateOpponentQuitPopUp()
	{
        GUI.Label(new Rect(0, 0, popupTexture.width, popupTexture.height), "All of the opponents have left the race\nReturning to main Menu", "PopUp_Ipad");
        Time.timeScale = 0;
        if (GUI.Button(new Rect((popupTexture.width - btnOk.width - 20) / 2, popupTexture.height - btnOk.height - 40, btnOk.width, btnOk.height), btnOk, string.Empty))
        {
            Constants.QuitCount = -2;
            QuitGame();
        }
    }
	
    /// <summary>
    /// Shows the stored opponent name and formatted time; OK clears the popup flag and returns to
    /// the menu.
    /// </summary>
    public virtual void CreateOpponentRaceOverPopUp()
	{
		GUI.Label(new Rect(0, 0, popupTexture.width, popupTexture.height), "You LOST!\n" + OpponentName + " finished the race in time " + FormatTime(float.Parse(OpponentTime)), "PopUp_Ipad");
        if (GUI.Button(new Rect((popupTexture.width - btnOk.width - 20) / 2, popupTexture.height - btnOk.height - 40, btnOk.width, btnOk.height), btnOk, string.Empty))
        {
            IsOpponentRaceOverPopUp = false;
			
			QuitGame();
        }
    }
	
    /// <summary>
    /// Drawn on every GUI event while paused, so PauseAudio is called again and again. Four buttons
    /// share the row with five equal gaps: columnWidth = (width - 4 × button width) / 5. Example: a
    /// 1024-wide screen with 150-pixel buttons gives gaps of 84.8 and buttons at x 84.8, 319.6,
    /// 554.4 and 789.2.
    /// </summary>
    public virtual void OnPauseWindow(int id)
	{
		PauseAudio();
		
		btnWidth = btnQuit.width / sizeFactor;
		
		btnHeight = btnQuit.height / sizeFactor;
		
		columnWidth = ((Screen.width - ((btnWidth) * 4)) / 5);
		
		if (GUI.Button(new Rect(columnWidth, (Screen.height - btnHeight) / 2, btnWidth, btnHeight), btnQuit, string.Empty))
        {
            QuitGame();
        }
        if (GUI.Button(new Rect(((2 * columnWidth) + btnWidth), (Screen.height - btnHeight) / 2, btnWidth, btnHeight), btnRestart, string.Empty))
        {
            RestartGame();
        }
       
		// Resume restores time scale and car audio, then restarts the running and background
		// clips.
		if (GUI.Button(new Rect(((3 * columnWidth) + (2 * btnWidth)), (Screen.height - btnHeight) / 2, btnWidth, btnHeight), btnResume, string.Empty))
		{
			ResumeGame();
			carScript.PlayCarRunningAudioClip();
			carScript.PlayAudioClipForBackground();
		}
		if (GUI.Button(new Rect((Screen.width - columnWidth - btnWidth), (Screen.height - btnHeight) / 2, btnWidth, btnHeight), btnOption, string.Empty))
		{
			ControlOption();
		}
	}
	
    /// <summary>
    /// Swaps the pause window for the options window; time scale stays at 0 because ResumeGame is
    /// not called.
    /// </summary>
    public virtual void ControlOption()
	{
		isGamePaused = false;
		isOptionOpen = true;
	}
	
    /// <summary>
    /// Lays out the results table for the current width. Offsets start at the smallest-screen
    /// values and each bucket replaces them. The 1024 set applies only to a width of exactly 1024
    /// and the next set to anything wider, while widths 800 to 1023 take the 800 set.
    /// offSetPosition, offSetPlayerText, offSetTimeTextDisplay and offSetBestTime are the y of the
    /// rows for places 1 to 4.
    /// </summary>
    public virtual void CreateResult()
	{
		int screenWidth = 480;
		if(Screen.width < 800)
			screenWidth = 480;
		else if(Screen.width >= 800 && Screen.width < 1024)
			screenWidth = 800;
		else if(Screen.width >= 1024)
			screenWidth = 1024;
		
		int pos = 1;
		int offSetPos = 1;
		int offSetHighlight = 0;
		int offSetHighlightTop = 0;
		int offSetrect = 178;
		int offSetCoinCollectionText = 80;
		int offSetPlayerName = 150;
		int offSetTime = 303;
		int offSetPositionText = 110;
		int offSetPlayerNameText = 180;
		int offSetTimeText = 355;
		int offSetPosition = 200;
		int offSetPlayerText = 220;
		int offSetTimeTextDisplay = 240;
		int offSetBestTime = 260;
		int offSetOverallScore = 285;
		int offSetbestcarTime = 305;
		int offSetBtnHome = 203;
		int offSetBtnRestart = 245;
		
		float addPositionText = 0;
		int offsetBtnY = 0;
		
		// 800-bucket example: the header row is at y 228, place rows at 255, 290, 320 and 350, and
		// summary rows at 390 and 415; columns are at x 200 for places, 330 for names and 585 for
		// times.
		if(screenWidth == 800)
		{
			pos = 2;
			offSetPos = 50;
			offSetHighlight = 43;
			offSetHighlightTop = 52;
			offSetrect += offSetPos;
			offSetCoinCollectionText *= pos;
			offSetPlayerName *= pos;
			offSetTime = offSetTime * pos - 35;
			offSetPosition = 205 + offSetPos;
			offSetPlayerText = 220 + offSetPos + 20;
			offSetTimeTextDisplay = 240 + offSetPos + 30;
			offSetBestTime = 260 + offSetPos + 40;
			offSetOverallScore = offSetBestTime + 40;
			offSetbestcarTime = offSetOverallScore + 25;
			offSetPositionText = 100 * pos;
			offSetPlayerNameText = 180 * pos - 30;
			offSetTimeText = 315 * pos - 45;
			offSetBtnHome = 333;
			offSetBtnRestart = 410;
		}
		
		// Exactly-1024 example: the header is at y 203 and place rows at 325, 370, 413 and 458.
		if (Screen.width == 1024)
		{
			pos = 2;
			offSetPos = 90;
			offSetHighlight = 55;
			offSetHighlightTop = 115;
			offSetrect = 113 + offSetPos;
			offSetCoinCollectionText = offSetCoinCollectionText * pos - 10;
			offSetPlayerName *= pos;
			offSetTime = offSetTime * pos + 130;
			offSetPosition = offSetPosition + offSetPos + 35;
			offSetPlayerText = offSetPlayerText + offSetPos + 60;
			offSetTimeTextDisplay = offSetTimeTextDisplay + offSetPos + 83;
			offSetBestTime = offSetBestTime + offSetPos + 108;
			offSetOverallScore = offSetOverallScore + offSetPos + 127;
			offSetbestcarTime = offSetbestcarTime + offSetPos + 145;
			offSetPositionText = (int)(offSetPositionText * pos * 1.0f);
			offSetPlayerNameText = offSetPlayerNameText * pos - 30;
			offSetTimeText = offSetTimeText * pos + 50;
			offSetBtnHome = 425;
			offSetBtnRestart = 527;
		}
		
		if (Screen.width > 1024)
		{
			pos = 2;
			offSetPos = 90;
			offSetHighlight = 185;
			offSetHighlightTop = 200;
			offSetrect = 200 + offSetPos;
			offSetCoinCollectionText = offSetCoinCollectionText * pos + 115;
			offSetPlayerName = offSetPlayerName * pos + 160;
			offSetTime = offSetTime * pos + 240;
			offSetPosition = offSetPosition + offSetPos + 120;
			offSetPlayerText = offSetPlayerText + offSetPos + 145;
			offSetTimeTextDisplay = offSetTimeTextDisplay + offSetPos + 168;
			offSetBestTime = offSetBestTime + offSetPos + 190;
			offSetOverallScore = offSetOverallScore + offSetPos + 215;
			offSetbestcarTime = offSetbestcarTime + offSetPos + 230;
			offSetPositionText = (int)(offSetPositionText * pos * 1.6f);
			offSetPlayerNameText = offSetPlayerNameText * pos + 140;
			offSetTimeText = offSetTimeText * pos + 170;
			offSetBtnHome = 550;
			offSetBtnRestart = 655;
		}
		
		// highlight	
		int i = 0;
		string winnerPosition = GetFinalUserPosition();
		// The first character of "1st", "2nd", "3rd" or "Last" becomes the rank. "Last" does not
		// parse and leaves i at 0, so i is 1 to 3 for the top three and 0 for last place.
		int.TryParse(winnerPosition.Substring(0, 1), out i);
		
		if (screenWidth < 800)
			addHeight = 52;
		else if (screenWidth == 800)
		{
			addHeight = 75;
			addPositionText = 11f;
			offsetBtnY = 3;
		}
		else
		{
			addPositionText = 22f;
			offsetBtnY = 3;
			addHeight = 80;
		}
		
		// Last place uses the round highlight, shifted by offsetBtnY × addPositionText; other
		// places shift by addPositionText for each place after the first. Example in the 800
		// bucket: second place is offset 52 + 11, last place 52 + 33.
		if(i == 0)
		{
			GUI.DrawTexture(new Rect(65 + offSetHighlight, HighLightPosition_iPhone[i] + offSetHighlightTop + (offsetBtnY * addPositionText), HighLight[1].width, HighLight[1].height), HighLight[1]);
		}
		else
		{
			GUI.DrawTexture(new Rect(65 + offSetHighlight, HighLightPosition_iPhone[i] + offSetHighlightTop + (addPositionText * (i - 1)), HighLight[0].width, HighLight[0].height), HighLight[0]);
		}
		Debug.Log(addPositionText + " index"+ i);
		 
		//labels
		GUI.Label(new Rect(offSetCoinCollectionText, offSetrect, 100, 20), "POSITION", ResultsHeadFont);
		GUI.Label(new Rect(offSetPlayerName, offSetrect, 100, 20), "PLAYER", ResultsHeadFont);
		GUI.Label(new Rect(offSetTime, offSetrect, 100, 20), "TIME", ResultsHeadFont);
	
		//positions
		GUI.Label(new Rect(offSetPositionText, offSetPosition, 100, 20), "1", ResultsPosFont);
		GUI.Label(new Rect(offSetPositionText, offSetPlayerText, 100, 20), "2", ResultsPosFont);
		GUI.Label(new Rect(offSetPositionText, offSetTimeTextDisplay, 100, 20), "3", ResultsPosFont);
		GUI.Label(new Rect(offSetPositionText, offSetBestTime, 100, 20), "4", ResultsPosFont);
		GUI.Label(new Rect(offSetPlayerNameText, offSetPosition, 100, 20), GetNameById(0), ResultsPosFont);
		GUI.Label(new Rect(offSetPlayerNameText, offSetPlayerText, 100, 20), GetNameById(1), ResultsPosFont);
		GUI.Label(new Rect(offSetPlayerNameText, offSetTimeTextDisplay, 100, 20), GetNameById(2), ResultsPosFont);
		GUI.Label(new Rect(offSetPlayerNameText, offSetBestTime, 100, 20), GetNameById(3), ResultsPosFont);
		GUI.Label(new Rect(offSetTimeText, offSetPosition, 100, 20), GetTimeById(0), ResultsPosFont);
		GUI.Label(new Rect(offSetTimeText, offSetPlayerText, 100, 20), GetTimeById(1), ResultsPosFont);
		GUI.Label(new Rect(offSetTimeText, offSetTimeTextDisplay, 100, 20), GetTimeById(2), ResultsPosFont);
		GUI.Label(new Rect(offSetTimeText, offSetBestTime, 100, 20), GetTimeById(3), ResultsPosFont);
		
		
		// The 0,0 format prints at least two digits, with group separators: 150 prints as 150,
		// 1500 as 1,500 (culture separator) and 0 as 00.
		GUI.Label(new Rect(offSetCoinCollectionText, offSetOverallScore, 200, 20), ("Coins Collected: " + (string.Format("{0:0,0}", coinReward) + " coins ")), ResultsPosFont);
		
		GUI.Label(new Rect(offSetTimeText - 20, offSetOverallScore, 100, 20), ("Best Lap: " + fastestLapTime), ResultsPosFont);
		
		GUI.Label(new Rect(offSetCoinCollectionText, offSetbestcarTime, 200, 20), ("Reward: " + (string.Format("{0:0,0}", positionReward) + " coins")), ResultsPosFont);
		
		if (GUI.Button(new Rect(offSetBtnHome, Screen.height - btnHome.height - addHeight, btnHome.width, btnHome.height), btnHome, string.Empty))
		{
			QuitGame();
		}
		
		// Restart is offered only in single player; Home is always shown.
		if (multiPlayer == 0)
		{
			if (GUI.Button(new Rect(offSetBtnRestart, Screen.height - btnRestartGame.height - addHeight, btnRestartGame.width, btnRestartGame.height), btnRestartGame, string.Empty))
			{
				RestartGame();
			}
		}
		
	}

	  

    /// <summary>
    /// Fixed-pixel variant of the results table, with its own highlight arrays and its own quit and
    /// restart textures. In multiplayer the rank is MultiPlayerFindUserPostion plus 1; since that
    /// method returns 3, the rank is 4, the heading reads "You Lost!" and the highlight position at
    /// index 4 is read. In single player the rank comes from GetFinalUserPosition as in
    /// CreateResult, where 0 means last place.
    /// </summary>
    public virtual void CreateResult_IPad()
	{
		int rank = 0;
		string winnerPosition = null;
		if (multiPlayer == 1)
		{
			rank = MultiPlayerFindUserPostion() + 1;
			if (rank == 1)
            {
                winnerPosition = "You Won!";
            }
            else
            {
                winnerPosition = "You Lost!";
            }
			GUI.Label(new Rect(500, 200, 100, 20), winnerPosition, "Position_Ipad");
			if (rank == 0)
            {
                GUI.DrawTexture(new Rect(119, HighLightPosition_iPad[rank], HighLight_iPad[1].width, HighLight_iPad[1].height), HighLight_iPad[1]);
            }
            else
            {
                GUI.DrawTexture(new Rect(119, HighLightPosition_iPad[rank], HighLight_iPad[0].width, HighLight_iPad[0].height), HighLight_iPad[0]);
            }
			
		}
		else
		{
			string winnerPosition2 = GetFinalUserPosition();
			int.TryParse(winnerPosition2.Substring(0, 1), out rank);
			if (rank == 0)
            {
                GUI.DrawTexture(new Rect(119, HighLightPosition_iPad[rank], HighLight_iPad[1].width, HighLight_iPad[1].height), HighLight_iPad[1]);
            }
            else
            {
                GUI.DrawTexture(new Rect(119, HighLightPosition_iPad[rank], HighLight_iPad[0].width, HighLight_iPad[0].height), HighLight_iPad[0]);
            }

		}
		
        GUI.Label(new Rect(150, 267, 100, 20), "POSITION", "ResultPosition_Ipad");
        GUI.Label(new Rect(315, 267, 100, 20), "PLAYER", "ResultPosition_Ipad");
        GUI.Label(new Rect(695, 267, 100, 20), "TIME", "ResultPosition_Ipad");
        GUI.Label(new Rect(200, 392, 100, 20), "1", "ResultStyle_Ipad");
        GUI.Label(new Rect(200, 440, 100, 20), "2", "ResultStyle_Ipad");
        GUI.Label(new Rect(200, 485, 100, 20), "3", "ResultStyle_Ipad");
        GUI.Label(new Rect(200, 530, 100, 20), "4", "ResultStyle_Ipad");
        GUI.Label(new Rect(350, 395, 100, 20), GetNameById(0), "ResultStyle_Ipad");
        GUI.Label(new Rect(350, 440, 100, 20), GetNameById(1), "ResultStyle_Ipad");
        GUI.Label(new Rect(350, 485, 100, 20), GetNameById(2), "ResultStyle_Ipad");
        GUI.Label(new Rect(350, 530, 100, 20), GetNameById(3), "ResultStyle_Ipad");
        GUI.Label(new Rect(750, 395, 100, 20), GetTimeById(0), "ResultStyle_Ipad");
        GUI.Label(new Rect(750, 440, 100, 20), GetTimeById(1), "ResultStyle_Ipad");
        GUI.Label(new Rect(750, 485, 100, 20), GetTimeById(2), "ResultStyle_Ipad");
        GUI.Label(new Rect(750, 530, 100, 20), GetTimeById(3), "ResultStyle_Ipad");
        GUI.Label(new Rect(620, 600, 100, 20), "Best Lap: " + fastestLapTime, "ResultStyle_Ipad");
		if (multiPlayer == 0)
		{
			GUI.Label(new Rect(150, 600, 200, 20), ("Coins Collected: " + (string.Format("{0:0,0}", coinReward) + " coins ")), "ResultStyle_Ipad");
	        GUI.Label(new Rect(150, 645, 200, 20), ("Reward: " + (string.Format("{0:0,0}", positionReward) + " coins")), "ResultStyle_Ipad");
			if (GUI.Button(new Rect((Screen.width - quit_Ipad.width) / 2 + 20, Screen.height - restart_Ipad.height - 12 - addHeight, restart_Ipad.width, restart_Ipad.height), restart_Ipad, string.Empty))
			{
				RestartGame();
			}
			
			
			if (GUI.Button(new Rect((Screen.width - quit_Ipad.width) / 2 - quit_Ipad.width, Screen.height - quit_Ipad.height - 12 - addHeight, quit_Ipad.width, quit_Ipad.height), quit_Ipad, string.Empty))
			{
				
				QuitGame();
			}
		}
		else
		{
			
	        GUI.Label(new Rect(150, 600, 200, 20), ("Reward: " + (string.Format("{0:0,0}", positionReward) + " coins")), "ResultStyle_Ipad");
			if (GUI.Button(new Rect((Screen.width - quit_Ipad.width) / 2, Screen.height - quit_Ipad.height - 12 - addHeight, quit_Ipad.width, quit_Ipad.height), quit_Ipad, string.Empty))
			{
				QuitGame();
			}
		}
	}
	
    /// <summary>
    /// Same table at mid-size fixed coordinates; the highlight is drawn after the branch, so both
    /// modes share it, and index 0 again means last place.
    /// </summary>
    public virtual void CreateResult_IPhone2x()
	{
		int rank = 0;
		string winnerPosition = null;
		if (multiPlayer == 1)
		{
			rank = MultiPlayerFindUserPostion() + 1;
			Debug.Log("----------+++++++++ Position "+ rank);
			if (rank == 1)
            {
                winnerPosition = "You Won!";
            }
            else
            {
                winnerPosition = "You Lost!";
            }
			GUI.Label(new Rect(450, 150, 100, 20), winnerPosition, "Position_Ipad");
		}
		else
		{
			string winnerPosition2 = GetFinalUserPosition();
			int.TryParse(winnerPosition2.Substring(0, 1), out rank);
		}
		if (rank == 0)
        {
            GUI.DrawTexture(new Rect(128, HighLightPosition_iPhone2X[rank], HighLight_iPhone2x[1].width, HighLight_iPhone2x[1].height), HighLight_iPhone2x[1]);
        }
        else
        {
            GUI.DrawTexture(new Rect(128, HighLightPosition_iPhone2X[rank], HighLight_iPhone2x[0].width, HighLight_iPhone2x[0].height), HighLight_iPhone2x[0]);
        }
		
		GUI.Label(new Rect(145, 197, 100, 20), "POSITION", "ResultPosition_Ipad");
        GUI.Label(new Rect(315, 197, 100, 20), "PLAYER", "ResultPosition_Ipad");
        GUI.Label(new Rect(650, 197, 100, 20), "TIME", "ResultPosition_Ipad");
        GUI.Label(new Rect(200, 317, 100, 20), "1", "ResultStyle_Ipad");
        GUI.Label(new Rect(200, 360, 100, 20), "2", "ResultStyle_Ipad");
        GUI.Label(new Rect(200, 400, 100, 20), "3", "ResultStyle_Ipad");
        GUI.Label(new Rect(200, 440, 100, 20), "4", "ResultStyle_Ipad");
        GUI.Label(new Rect(350, 317, 100, 20), GetNameById(0), "ResultStyle_Ipad");
        GUI.Label(new Rect(350, 360, 100, 20), GetNameById(1), "ResultStyle_Ipad");
        GUI.Label(new Rect(350, 400, 100, 20), GetNameById(2), "ResultStyle_Ipad");
        GUI.Label(new Rect(350, 440, 100, 20), GetNameById(3), "ResultStyle_Ipad");
        GUI.Label(new Rect(690, 317, 100, 20), GetTimeById(0), "ResultStyle_Ipad");
        GUI.Label(new Rect(690, 360, 100, 20), GetTimeById(1), "ResultStyle_Ipad");
        GUI.Label(new Rect(690, 400, 100, 20), GetTimeById(2), "ResultStyle_Ipad");
        GUI.Label(new Rect(690, 440, 100, 20), GetTimeById(3), "ResultStyle_Ipad");
        GUI.Label(new Rect(560, 490, 100, 20), "Best Lap: " + fastestLapTime, "ResultStyle_Ipad");
		if (multiPlayer == 0)
		{
			GUI.Label(new Rect(150, 490, 200, 20), ("Coins Collected: " + (string.Format("{0:0,0}", coinReward) + " coins ")), "ResultStyle_Ipad");
	        GUI.Label(new Rect(150, 530, 200, 20), ("Reward: " + (string.Format("{0:0,0}", positionReward) + " coins")), "ResultStyle_Ipad");
			if (GUI.Button(new Rect((Screen.width - quit_Ipad.width) / 2 + 20, Screen.height - restart_Ipad.height - 12 - addHeight, restart_Ipad.width, restart_Ipad.height), restart_Ipad, string.Empty))
			{
				RestartGame();
			}
			
			
			if (GUI.Button(new Rect((Screen.width - quit_Ipad.width) / 2 - quit_Ipad.width, Screen.height - quit_Ipad.height - 12 - addHeight, quit_Ipad.width, quit_Ipad.height), quit_Ipad, string.Empty))
			{
				
				QuitGame();
			}
		}
		else
		{
			
	        GUI.Label(new Rect(150, 490, 200, 20), ("Reward: " + (string.Format("{0:0,0}", positionReward) + " coins")), "ResultStyle_Ipad");
			if (GUI.Button(new Rect((Screen.width - quit_Ipad.width) / 2, Screen.height - quit_Ipad.height - 12 - addHeight, quit_Ipad.width, quit_Ipad.height), quit_Ipad, string.Empty))
			{
				QuitGame();
			}
		}
	}
	
    /// <summary>
    /// Small-screen fixed layout that uses only the single-player rank; the quit button is always
    /// shown and restart only in single player.
    /// </summary>
    public virtual void CreateResult_IPhone()
	{
		int rank = 0;
		string winnerPosition = GetFinalUserPosition();
		int.TryParse(winnerPosition.Substring(0, 1), out rank);
		if (rank == 0)
        {
            GUI.DrawTexture(new Rect(65, HighLightPosition_iPhone[rank], HighLight_iPhone[1].width, HighLight_iPhone[1].height), HighLight_iPhone[1]);
        }
        else
        {
            GUI.DrawTexture(new Rect(65, HighLightPosition_iPhone[rank], HighLight_iPhone[0].width, HighLight_iPhone[0].height), HighLight_iPhone[0]);
        }

		GUI.Label(new Rect(80, 178, 100, 20), "POSITION", "ResultPosition_Iphone");
		GUI.Label(new Rect(150, 178, 100, 20), "PLAYER", "ResultPosition_Iphone");
		GUI.Label(new Rect(303, 178, 100, 20), "TIME", "ResultPosition_Iphone");
		GUI.Label(new Rect(110, 200, 100, 20), "1", "ResultStyle_Iphone");
		GUI.Label(new Rect(110, 220, 100, 20), "2", "ResultStyle_Iphone");
		GUI.Label(new Rect(110, 240, 100, 20), "3", "ResultStyle_Iphone");
		GUI.Label(new Rect(110, 260, 100, 20), "4", "ResultStyle_Iphone");
		GUI.Label(new Rect(180, 200, 100, 20), GetNameById(0), "ResultStyle_Iphone");
		GUI.Label(new Rect(180, 220, 100, 20), GetNameById(1), "ResultStyle_Iphone");
		GUI.Label(new Rect(180, 240, 100, 20), GetNameById(2), "ResultStyle_Iphone");
		GUI.Label(new Rect(180, 260, 100, 20), GetNameById(3), "ResultStyle_Iphone");
		GUI.Label(new Rect(355, 200, 100, 20), GetTimeById(0), "ResultStyle_Iphone");
		GUI.Label(new Rect(355, 220, 100, 20), GetTimeById(1), "ResultStyle_Iphone");
		GUI.Label(new Rect(355, 240, 100, 20), GetTimeById(2), "ResultStyle_Iphone");
		GUI.Label(new Rect(355, 260, 100, 20), GetTimeById(3), "ResultStyle_Iphone");
		GUI.Label(new Rect(78, 285, 200, 20), ("Coins Collected: " + (string.Format("{0:0,0}", coinReward) + " coins ")), "ResultStyle_Iphone");
		GUI.Label(new Rect(78, 305, 200, 20), ("Reward:" + (string.Format("{0:0,0}", positionReward) + " coins")), "ResultStyle_Iphone");
		GUI.Label(new Rect(300, 285, 100, 20), ("Best Lap: " + fastestLapTime), "ResultStyle_Iphone");
		if (GUI.Button(new Rect(45, (Screen.height - quit_Iphone.height - 7) - addHeight, quit_Iphone.width, quit_Iphone.height), quit_Iphone, string.Empty))
		{
			QuitGame();
		}
		if (multiPlayer == 0)
		{
			if (GUI.Button(new Rect(400f, (Screen.height - restart_Iphone.height - 7) - addHeight, restart_Iphone.width, restart_Iphone.height), restart_Iphone, string.Empty))
			{
				RestartGame();
			}
		}
	}
	
    /// <summary>
    /// Always returns 3, so callers that add 1 get 4.
    /// </summary>
    public virtual int MultiPlayerFindUserPostion()
	{
		return 3;
	}
	
    /// <summary>
    /// In single player, maps a result row to a slot through ranks, then to that slot's name; 4
    /// gives dashes. Example: ranks {3,0,4,4} yields the player's name, slot 0's name and two dash
    /// rows. In multiplayer, empty entries are skipped forward, so names {A,"",B,""} give A, B, B
    /// and then an out-of-range read that the catch turns into dashes. A null array ends the same
    /// way.
    /// </summary>
    public virtual string GetNameById(int index)
	{
		if (multiPlayer == 0)
		{
			string name = "- - - - -";
			
			if (ranks[index] != 4)
			{
				name = Name[ranks[index]];
			}
			return name;
		}
		else
		{ 
			try
			{
				while (PostionNameMultiPlayer[index] == string.Empty)
				{
					++index;
				}
				return PostionNameMultiPlayer[index];
			}
			catch (System.Exception)
			{
				return "- - - - -";
			}
		}
	}
	
    /// <summary>
    /// Mirrors GetNameById for times: slot 4, or running past the end, prints dashes; zero times
    /// are skipped in multiplayer; valid times go through FormatTime. ranks[index] must be 0 to 4,
    /// since totalTime is read by slot.
    /// </summary>
    public virtual string GetTimeById(int index)
	{
		if (multiPlayer == 0)
		{
			
			int newIndex = ranks[index];
			
			string time = null;
			if (newIndex == 4)
			{
				time = "-- : -- : --";
				return time;
			}
			else
			{
				time = FormatTime(totalTime[newIndex]);
				return time;
			}
			
		}
		else
		{
			try
			{
				while (PostionTimeMultiPlayer[index] == 0)
				{
					++index;
				}
				return FormatTime(PostionTimeMultiPlayer[index]);
			}
			catch (System.Exception)
			{
				return "-- : -- : --";
			}
		}
		
	}
	
    /// <summary>
    /// Keeps a reference to the caller's array, so later changes to it show up in the result rows.
    /// </summary>
    public virtual void SetPositionName(string[] PositionName)
	{
		PostionNameMultiPlayer = PositionName;
	}
	
    public virtual void SetPositionTime(float[] PositionTime)
	{
		PostionTimeMultiPlayer = PositionTime;
	}
	
    /// <summary>
    /// Window callback for id 3; applies the skin again before drawing the settings layout.
    /// </summary>
    public virtual void OnControlOptionWindow()
	{
		GUI.skin = Skin;
		DrawSettingsGUI();
	}
	
    /// <summary>
    /// Settings layout by width bucket: labels on the left and their toggles 130 pixels to the
    /// right. Example at widths of 1024 or more: labels at y 155, 220, 285 and 350, buttons at 142,
    /// 206 and 273, slider at 353. The Set*State calls refresh the toggle textures from preferences
    /// on every pass, before the buttons are drawn.
    /// </summary>
    public virtual void DrawSettingsGUI()
	{
		SizingFactorX = 1;
		int buttomOffset = 0;
		int leftOffset = 0;
		int topOffset = 0;
		// screenWidth
		if (Screen.width < 800)
		{
			leftOffset = 70;
			buttomOffset = 70;
			topOffset = 0;
		}
		else if(Screen.width >= 800 && Screen.width < 1024)
		{
			leftOffset = 118;
			buttomOffset = 95;
			topOffset = 50;
		}
		else if(Screen.width >= 1024)
		{
			leftOffset = 230;
			buttomOffset = 130;
			topOffset = 50;
		}
		// Back returns to the pause window, the reverse of ControlOption.
		if (GUI.Button(new Rect(10 * SizingFactorX, Screen.height - btnBack.height - 20 - buttomOffset / 2, btnBack.width, btnBack.height), btnBack, string.Empty))
		{
			isGamePaused = true;
			isOptionOpen = false;
		}
		GUI.Label(new Rect(leftOffset, buttomOffset + topOffset / 2, 100, 50), "SOUND", SettingsFont);
		GUI.Label(new Rect(leftOffset, buttomOffset + 40 + topOffset, 100, 50), "EFFECTS", SettingsFont);
		GUI.Label(new Rect(leftOffset, buttomOffset + 80 + topOffset * 1.5f, 100, 50), "CONTROLS", SettingsFont);
		// The sensitivity row is hidden on widths of 480 and below.
		if(Screen.width > 480)
		{
			GUI.Label(new Rect(leftOffset, buttomOffset + 120 + topOffset * 2, 100, 50), "SENSITIVITY", SettingsFont);
			CreateSensitivityControl(SizingFactorX, leftOffset + 130, buttomOffset + 123 + topOffset);
		}
		SetControlState();
		SetEffects();
		SetSoundState();
		CreateSoundControl(SizingFactorX, leftOffset + 130, buttomOffset + topOffset / 4);
			CreateEffects(SizingFactorX, leftOffset + 130, (int)(buttomOffset + 43 + (topOffset / 1.5f)));
			CreateGamePlayControl(SizingFactorX, leftOffset + 130, (int)(buttomOffset + 83 + topOffset * 1.2f));
	}
	
    /// <summary>
    /// Fixed-coordinate settings variant with its own Back texture; it uses the same toggles and
    /// the same refresh order as DrawSettingsGUI.
    /// </summary>
    public virtual void DrawIPadGUI()
	{
		if (GUI.Button(new Rect(20, Screen.height - back_iPad.height - 20 - addHeight, back_iPad.width, back_iPad.height), back_iPad, string.Empty))
		{
			isGamePaused = true;
			isOptionOpen = false;
		}
		GUI.Label(new Rect(250, 150, 100, 50), "SOUND", "NormalFont_iPad");
		GUI.Label(new Rect(250, 255, 100, 50), "EFFECTS", "NormalFont_iPad");
		GUI.Label(new Rect(250, 370, 100, 50), "CONTROLS", "NormalFont_iPad");
		GUI.Label(new Rect(250, 485, 100, 50), "SENSITIVITY", "NormalFont_iPad");
		SetControlState();
		SetEffects();
		SetSoundState();
		CreateSoundControl(1, 400, 145);
		CreateEffects(1, 400, 250);
		CreateGamePlayControl(1, 400, 365);
		CreateSensitivityControl(1, 400, 460);
	}
	
    /// <summary>
    /// Small fixed variant; the toggles are drawn with factor 2, which halves their size.
    /// </summary>
    public virtual void DrawIPhoneGUI()
	{
		if (GUI.Button(new Rect(10, Screen.height - back_iPhone.height - 10 - addHeight, back_iPhone.width, back_iPhone.height), back_iPhone, string.Empty))
		{
			isGamePaused = true;
			isOptionOpen = false;
		}
		GUI.Label(new Rect(70, 70, 100, 50), "SOUND", "NormalFont_iPhone");
		GUI.Label(new Rect(70, 110, 100, 50), "EFFECTS", "NormalFont_iPhone");
		GUI.Label(new Rect(70, 150, 100, 50), "CONTROLS", "NormalFont_iPhone");
		GUI.Label(new Rect(70, 190, 100, 50), "SENSITIVITY", "NormalFont_iPhone");
		SetControlState();
		SetEffects();
		SetSoundState();
		CreateSoundControl(2, 200, 68);
		CreateEffects(2, 200, 108);
		CreateGamePlayControl(2, 200, 148);
		CreateSensitivityControl(2, 200, 158);
	}
	
    /// <summary>
    /// A Sound preference of 1 shows the on texture; any other value shows off.
    /// </summary>
    public virtual void SetSoundState()
	{  Debug.Log("In game soundSet");
		if (GetPreference("Sound") == 1)
		{
			
			sound_texture_on = on;
		}
		else
			sound_texture_on = off;
	}
	
    /// <summary>
    /// A Control preference of 1 means accelerometer; any other value shows the joystick.
    /// </summary>
    public virtual void SetControlState()
	{
		if (GetPreference("Control") == 1)
			control_texture = accelerometer;
		else
			control_texture = joystick;
	}
	
    public virtual void SetEffects()
	{
		print("Effect "+GetPreference("Effect"));
		if (GetPreference("Effect") == 1)
			effect_texture_on = on ;
		else
			effect_texture_on =  off ;
	}
	
    /// <summary>
    /// Toggles Effect between 0 and 1; the texture is drawn at its size divided by factor.
    /// </summary>
    public virtual void CreateEffects(float factor , int left, int top)
	{
		if (GUI.Button(new Rect(left, top, on.width / factor, on.height / factor) , effect_texture_on, string.Empty))
		{

			if (GetPreference("Effect") == 0)
			{
				SetPreference("Effect", 1);
				effect_texture_on = on;
			}
			else
			{
				SetPreference("Effect", 0);
				effect_texture_on = off;
			}
		}
	}
	
    /// <summary>
    /// Toggles Control between 1 and 2. The button is scaled by factor only on 960-wide screens;
    /// elsewhere it uses the texture's own size.
    /// </summary>
    public virtual void CreateGamePlayControl(float factor, int left, int top)
	{
		if (Screen.width == 960)
		{
			if (GUI.Button(new Rect(left, top, control_texture.width / factor, control_texture.height / factor), control_texture, string.Empty))
			{
				if (GetPreference("Control") == 1)
				{
					SetPreference("Control", 2);
					control_texture = joystick;
				}
				else
				{
					SetPreference("Control", 1);
					control_texture = accelerometer;
				}
			}
		}
		else
		{
			if (GUI.Button(new Rect(left, top, control_texture.width, control_texture.height), control_texture, string.Empty))
			{
				if (GetPreference("Control") == 1)
				{
					SetPreference("Control", 2);
					control_texture = joystick;
				}
				else
				{
					SetPreference("Control", 1);
					control_texture = accelerometer;
				}
			}
		}
	}
	
    /// <summary>
    /// Toggles Sound between 0 and 1 and mutes or unmutes the background audio to match; a stored
    /// value other than 0 or 1 changes nothing on click.
    /// </summary>
    public virtual void CreateSoundControl(float factor, int left , int top)
	{
		if (GUI.Button(new Rect(left, top, sound_texture_on.width / factor, sound_texture_on.height / factor) , sound_texture_on, string.Empty))
		{

			if (GetPreference("Sound") == 0)
			{
				SetPreference("Sound", 1);
				sound_texture_on = on;
				SetAudioListenerActive(false);
			}
			else if (GetPreference("Sound") == 1)
			{
				SetPreference("Sound", 0);
				sound_texture_on = off;
				SetAudioListenerActive(true);
			}
		}
	}
	
    /// <summary>
    /// Reads the stored integer percentage, shows it on a slider from 0.5 to 2.0 and writes the
    /// rounded result back on every pass. Example: a stored 150 shows 1.5, and dragging to 1.234
    /// stores 123. A missing key reads as 1 through GetPreference, which is 0.01, below the
    /// slider's minimum.
    /// </summary>
    public virtual void CreateSensitivityControl(float factor, int left, int top)
	{
		SensitivityOffset = GetPreference("SensitivityOffset");
		SensitivityOffset /= 100;
		
		Debug.Log("Preference sensitivity" + SensitivityOffset);
		
		SensitivityOffset = GUI.HorizontalSlider(new Rect(left, top + 30 + 20, hSliderWidth, 30), SensitivityOffset, 0.5f, 2.0f);
		int i = Mathf.RoundToInt(SensitivityOffset * 100);
		SetPreference("SensitivityOffset", i);
	}
	
	public virtual bool isShowResultValue()
	{
		return ShowResult;
	}
	
	/// <summary>
	/// Called three seconds after SetResultScreen: it switches OnGUI to the results screen and
	/// clears the tabulating popup.
	/// </summary>
	public virtual void ShowFinishPopUp()
	{
		print("inPopUp");
		ShowResult = true;
		IsCalculatingResults = false;
		carScript.FinishPopUpListener();
	}
	
    /// <summary>
    /// Points panel: three label rows at offset × 2, 3 and 4 below top, with values right-aligned
    /// in a second column. Quit and Restart sit at offset × 5.25, with Restart aligned to the right
    /// edge of width. The coin row reads like COIN COLLECTED (3 X 50).
    /// </summary>
    public virtual void ShowGamePoints(float left, float right, float offset, float paddingLeft, float top, float btnWidth, float btnHeight, float width)
	{ 
		GUI.Label(new Rect(left + offset + paddingLeft, top + offset * 2, 100, 50), "CASH REWARD", font);
		GUI.Label(new Rect(left + offset + paddingLeft, top + offset * 3, 100, 50), "COIN COLLECTED (" + numberOfCoinCollected + " X " + coinValue + ")", font);
		GUI.Label(new Rect(left + offset + paddingLeft, top + offset * 4, 100, 50), "TOTAL", font);
		GUI.Label(new Rect(right + paddingLeft, top + offset * 2, 100, 50), positionReward.ToString(), font_right);
		GUI.Label(new Rect(right + paddingLeft, top + offset * 3, 100, 50), coinReward.ToString(), font_right);
		GUI.Label(new Rect(right + paddingLeft, top + offset * 4, 100, 50), raceReward.ToString(), font_right);
		if (GUI.Button(new Rect(left, top + offset * 5.25f, btnWidth, btnHeight), btnQuit_icon, string.Empty))
        {
            QuitGame();
        }
        if (GUI.Button(new Rect(left + width - btnWidth, top + offset * 5.25f, btnWidth, btnHeight), btnRestart_icon, string.Empty))
        {
            RestartGame();
        }
    }
	
    /// <summary>
    /// Ignored once the race has ended. Time scale 0 also suspends this class's Invoke loops,
    /// including the countdown and wrong-way checks, until ResumeGame.
    /// </summary>
    public virtual void PauseGame()
	{
		bool yes = true;
		if(isGameOver == yes)
			return;
		isGamePaused = true;
		
		Time.timeScale = 0;
	}
	
    public virtual void ResumeGame()
	{
		
		ResumeAudio();
		isGamePaused = false;
		
		Time.timeScale = 1;
	}
	
    /// <summary>
    /// Reloads the race scene; Awake in the new scene restores time scale to 1, so restarting from
    /// the paused state works.
    /// </summary>
    public virtual void RestartGame()
	{
        
        showFinishWindow = false;
		isGamePaused = false;
		
		Debug.Log("QuitGame>> loding");
		ShowResult = false;
		
		ShowLoader();
		
        isGameActive = false;
		MediaPlayerBinding.stop();
		Application.LoadLevel("GameScene");
	}
	
    /// <summary>
    /// Leaves for the menu scene and clears the stored MultiPlayer flag, so the next load of this
    /// scene reads 0.
    /// </summary>
    public virtual void QuitGame()
	{ 
		isQuiting = true;
		
        showFinishWindow = false;
		isGamePaused = false;
		
		Debug.Log("QuitGame>> loding");
		ShowResult = false;
		
		ShowLoader();
		MediaPlayerBinding.stop();
		SetPreference("MultiPlayer", 0);
		Application.LoadLevel("SplashScene");
		
	}
	
    /// <summary>
    /// Shows the loading overlay through a component on the main camera before the scene load
    /// starts.
    /// </summary>
    public virtual void ShowLoader()
	{
		LoadingScript loadingScript = (LoadingScript)Camera.main.GetComponent("LoadingScript");
		loadingScript.ShowLoader();
	}
	
    /// <summary>
    /// Collects the container's child transforms into wayPoints, appending each one at index
    /// length. GetComponentsInChildren includes the container's own transform, so that one is
    /// skipped.
    /// </summary>
    public virtual void GetWaypoints()
	{
		potentialWaypoints = (UnityScript.Lang.Array) waypointContainer.GetComponentsInChildren(typeof(Transform));
		wayPoints = new UnityScript.Lang.Array();
		foreach (Transform p in potentialWaypoints)
		{
			if (p != waypointContainer.transform)
			{
				wayPoints[wayPoints.length] = p;
			}
		}
	}
	
    /// <summary>
    /// Places four coins, one in each quarter of the waypoint list. Example with 42 waypoints: the
    /// bands are 0 to 9, 10 to 19, 20 to 29 and 30 to 39, because integer Random.Range excludes its
    /// maximum, so waypoints 40 and 41 never get a coin. Old coins are removed first, so coins from
    /// earlier laps don't pile up.
    /// </summary>
    public virtual void GenerateCoins()
	{
		if (isTrialRace == 1 || multiPlayer == 1)
			return;
		RemoveCoinIfAlreadyExists();
		
		wayPointsDistance = wayPoints.length / 4;
		
		for (int i = 0; i < 4; i++)
		{
			
			// Integer Random.Range(0, 2) yields 0 or 1, so the offset is -20 or 0.
			Coinoffset = cointXAxisOffset[(UnityEngine.Random.Range(0, 2))];
			
			wayPointIndex = wayPointsDistance * (i + 1);
			randomIndex = UnityEngine.Random.Range(wayPointIndex - wayPointsDistance, wayPointIndex);
			
			wayTransform = (Transform) wayPoints[randomIndex];
			
			// Coins float at a fixed height of 4.5 and keep the waypoint's z.
			Coinposition = new Vector3(wayTransform.position.x + Coinoffset, 4.5f, wayTransform.position.z);
			
			cloneCoin = (GameObject)Instantiate(coinPrefeb, Coinposition, Quaternion.identity);
			// RemoveCoinIfAlreadyExists finds the coins again by this name.
			cloneCoin.name = "Coin-" + i;
		}
	}
	
    public virtual void RemoveCoinIfAlreadyExists()
	{
		for (int i = 0; i < 4; i++)
		{
			Destroy(GameObject.Find("Coin-" + i));
		}
		
	}
	
    /// <summary>
    /// Each new lap gets a fresh set of coins.
    /// </summary>
    public virtual void StartLapListener()
	{
		GenerateCoins();
	}
	
    public virtual void CoinCollectListener()
	{
		numberOfCoinCollected ++;
	}
	
    /// <summary>
    /// String form of the stored balance, not of this race's coins.
    /// </summary>
    public virtual string GetVartualCurrencyAmount()
	{
		return GetCashReward().ToString();
	}
	
    /// <summary>
    /// Coins collected this race times coinValue; the HUD shows it live and it goes into raceReward
    /// at the finish.
    /// </summary>
    public virtual float GetRaceCurrencyAmount()
	{
		return numberOfCoinCollected * coinValue;
	}
	
    /// <summary>
    /// The balance lives in PlayerPrefs under VartualAmount; a missing key is created as 0 first.
    /// </summary>
    public virtual float GetCashReward()
	{
		if (!PlayerPrefs.HasKey("VartualAmount")) PlayerPrefs.SetFloat("VartualAmount", 0f);
		return PlayerPrefs.GetFloat("VartualAmount");
	}
	
    /// <summary>
    /// Read, add, write: the amount is added to whatever is stored at the moment of the call.
    /// </summary>
    public virtual void AddVartualCurrencyAmount(float amountAdd)
	{
		float total = GetCashReward() + amountAdd;
		PlayerPrefs.SetFloat("VartualAmount", total);
	}
	
    /// <summary>
    /// Maps a car to its standings slot by object name. The three AI names, or Server, Client1 and
    /// Client2, give slots 0 to 2, and a name equal to the player car's gives slot 3. The checks
    /// don't exclude each other, so a name that matches two tests writes both slots. Null cars are
    /// ignored.
    /// </summary>
    public virtual void AddCheckCount(GameObject carObject, string lastCheckPoint)
	{
		if (carObject == null)
			return;
		if (carObject.name == "AI_Car_1" || carObject.name == "Server")
		{
			LastCheckPoint[0] = lastCheckPoint;
		}
		if (carObject.name == "AI_Car_2" || carObject.name == "Client1")
		{
			print("+++++++++++++In Updating Client 1");
			LastCheckPoint[1] = lastCheckPoint;
		}
		if (carObject.name == "AI_Car_3" || carObject.name == "Client2")
		{
			LastCheckPoint[2] = lastCheckPoint;
		}
		if (carObject.name == carGameObject.name)
		{
			LastCheckPoint[3] = lastCheckPoint;
		}
	}
	
    /// <summary>
    /// Only the AI names are recognized; any other name, the player's included, returns null.
    /// </summary>
    public virtual string GetLastCheckPoint(string carObject)
	{
		if (carObject == "AI_Car_1")
			return LastCheckPoint[0];
		if (carObject == "AI_Car_2")
			return LastCheckPoint[1];
		if (carObject == "AI_Car_3")
			return LastCheckPoint[2];
		return null;
	}
	
    /// <summary>
    /// Timer-driven ranking that stops once the race ends. LapCount is cloned, so the sort can
    /// reorder lap values without touching the per-slot counts.
    /// </summary>
    public virtual void CalculatePosition()
	{
        bool yes = true;
		if(isGameOver == yes)
			return;
		
		this.array = (int[])LapCount.Clone();
		pos = SortPositionByLap(array);
	}
	
    /// <summary>
    /// First pass: a bubble sort on laps, highest first, that moves each slot label along with its
    /// count. It swaps only on strictly fewer laps, so ties keep slot order. Example: LapCount
    /// {2,3,2,1} gives array {3,2,2,1} and pos {"2","1","3","4"}. The tie-breaking passes then run
    /// on that result.
    /// </summary>
    public virtual string[] SortPositionByLap(int[] array)
	{
		this.pos = (string[])position.Clone();
		n = array.Length;
		
		for (i = 0; i < n; i++)
		{
			for (j = 0; j < (n - 1); j++)
			{
				if (array[j] < array[j + 1])
				{
					temp1 = array[j + 1];
					temp = pos[j + 1];
					
					array[j + 1] = array[j];
					pos[j + 1] = pos[j];
					
					array[j] = temp1;
					pos[j] = temp;
				}
			}
		}
		
		
		SortPositionByLastCheckPoint(array);
		return pos;
	}
	
    /// <summary>
    /// Second pass: among neighbors with equal laps, the one with the higher last checkpoint moves
    /// ahead. Continuing the example, if slot 1 is at checkpoint 4 and slot 3 at checkpoint 6, pos
    /// becomes {"2","3","1","4"}. array is not swapped here and stays aligned, since swaps happen
    /// only between equal values.
    /// </summary>
    public virtual void SortPositionByLastCheckPoint(int[] array)
	{
		
		for (j = 0; j < array.Length; j++)
		{
			for (i = 0; i < (array.Length - 1); i++)
			{
				if (array[i] == array[i + 1] && (int.Parse(LastCheckPoint[(int.Parse(pos[i]) - 1)]) < int.Parse(LastCheckPoint[(int.Parse(pos[i + 1]) - 1)])))
				{
					temp = pos[i];
					pos[i] = pos[i + 1];
					pos[i + 1] = temp;
				}
			}
		}
		SortPositionByDistance(array);
	}
	
    /// <summary>
    /// Third pass: for neighbors with equal laps and the same last checkpoint, the car farther from
    /// the next checkpoint drops back; equal distances keep their order.
    /// </summary>
    public virtual void SortPositionByDistance(int[] array)
	{
		
		for (j = 0; j < array.Length; j++)
		{
			for (i = 0; i < (array.Length - 1); i++)
			{
				if (array[i] == array[i + 1] && (LastCheckPoint[int.Parse(pos[i]) - 1] == LastCheckPoint[int.Parse(pos[i + 1]) - 1]))
				{
					NextChkPoint = NextCheckPoint(LastCheckPoint[int.Parse(pos[i]) - 1]);
					Distance1 = GetDistance(i, NextChkPoint);
					Distance2 = GetDistance(i + 1, NextChkPoint);
					if (!(Distance1 <= Distance2))
					{
						temp = pos[i];
						pos[i] = pos[i + 1];
						pos[i + 1] = temp;
					}
				}
			}
		}
	}
	
    /// <summary>
    /// Distance from the car at pos[i] to the next checkpoint: slots 0 to 2 are the AI cars, 3 the
    /// player's car.
    /// </summary>
    public virtual float GetDistance(int i, GameObject nextCheckPoint)
	{
		// pos holds 1-based slots, so subtracting 1 gives the index into the standings arrays.
		int slot = int.Parse(pos[i]) - 1;
		if (slot == 3)
			return Vector3.Distance(nextCheckPoint.transform.position, carGameObject.transform.position);
		// Slots 0 to 2 map, in order, to the three AI scripts, and each script measures with its
		// own GetDistance.
		AICar_Script[] aiCarScripts = { AICar1_Script, AICar2_Script, AICar3_Script };
		return aiCarScripts[slot].GetDistance(nextCheckPoint.transform);
	}
	
    /// <summary>
    /// Checkpoint numbers count from 1 while CheckPoints starts at 0, so checkpoint k's successor
    /// is CheckPoints[k], the object named k+1. The last number wraps to the first: with 8
    /// checkpoints, 3 gives the one named 4 and 8 gives the one named 1; "0" also gives the first.
    /// </summary>
    public virtual GameObject NextCheckPoint(string checkPoint)
	{
		int i = int.Parse(checkPoint);
		if (i == CheckPointCount[SelectedTrack])
        {
            return CheckPoints[0];
        }
		
		return CheckPoints[i];
	}
	
    /// <summary>
    /// Index is a standings slot: 0 to 2 for the AI cars, 3 for the player.
    /// </summary>
    public virtual void SetLapCount(int Index, int Val)
	{
		LapCount[Index]= Val;
	}
	
    /// <summary>
    /// Turns pos into names by place. Example: pos {"4","1","2","3"} puts the player's name first,
    /// then the names of slots 0, 1 and 2. The second loop fills all four entries, so pos needs
    /// four.
    /// </summary>
    public virtual string[] GetNameByPosition()
	{
		string[] nameByPosition = new string[4];
		
		for (int i = 0; i < (pos.Length); i++)
		{
			nameByPosition[i] = string.Empty;
		}
		for (int i = 0; i < (4); i++)
		{
			nameByPosition[i] = Name[int.Parse(pos[i]) - 1];
		}
		return nameByPosition;
	}
	
    /// <summary>
    /// Live HUD text: finds the player's place in positionName and turns 1 to 4 into 1st, 2nd, 3rd
    /// or Last. In multiplayer it shows --- until the player passes a checkpoint.
    /// </summary>
    public virtual string GetUserPosition()
	{
		for (int i = 0; i < positionName.Length; i++)
			if (positionName[i] == "My Car") UserPosition = i + 1;
		if (multiPlayer == 1 && LastCheckPoint[3] == "0")
			return "---";
		if (UserPosition == 1) PositionString = "1st"; 
		if (UserPosition == 2) PositionString = "2nd"; 
		if (UserPosition == 3) PositionString = "3rd"; 
		if (UserPosition == 4) PositionString = "Last"; 
		return PositionString;
	}
	
    /// <summary>
    /// Same as GetUserPosition but over the finish snapshot; CreateResult reads the first character
    /// of its result as the rank.
    /// </summary>
    public virtual string GetFinalUserPosition()
	{
		for (int i = 0; i < FinalpositionName.Length; i++)
		{
			if (FinalpositionName[i] == "My Car")
			{
				UserPosition = i + 1;
			}
		}
		if (UserPosition == 1)
		{
			PositionString = "1st";
		}
		if (UserPosition == 2)
		{
			PositionString = "2nd";
		}
		if (UserPosition == 3)
		{
			PositionString = "3rd";
		}
		if (UserPosition == 4)
		{
			PositionString = "Last";
		}
		Debug.Log("Position: " + PositionString);
		return PositionString;
	}
	
	/// <summary>
	/// Indexed by SelectedBackground, the same 0 to 3 value that Start names for analytics; a
	/// missing preference reads as 1.
	/// </summary>
	public virtual Material GetSkybox()
	{
		return skybox[GetPreference("SelectedBackground")];
	}
	
    /// <summary>
    /// Escape pauses in every case; when the options window is open it is closed first, so the
    /// pause window takes its place.
    /// </summary>
    public virtual void Update()
	{ 
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (isOptionOpen)
			{
				isOptionOpen = false;
				PauseGame();
			}
			else if (isTrialRace == 1)
			{
				PauseGame();
			}
			else
				PauseGame();
		}
		
	}
	
    /// <summary>
    /// Integer preference read that creates a missing key as 1 before returning it, so every
    /// integer setting read through here defaults to 1.
    /// </summary>
    public virtual int GetPreference(string key)
	{ 
		if (!PlayerPrefs.HasKey(key))
		{
			SetPreference(key, (1));
		}
		return PlayerPrefs.GetInt(key);
	}
	
    /// <summary>
    /// Float version; the second argument only selects this overload and its value is never read. A
    /// missing key is created as 1.0.
    /// </summary>
    public virtual float GetPreference(string key, string Float)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			SetPreference(key, 1.0f);
		}
		return PlayerPrefs.GetFloat(key);
	}
	
    public virtual void SetPreference(string key, int v)
	{		
		PlayerPrefs.SetInt(key, v);
	}
	
    public virtual void SetPreference(string key, string v)
	{		
		PlayerPrefs.SetString(key, v);
	}
	
    public virtual void SetPreference(string key, float v)
	{		
		PlayerPrefs.SetFloat(key, v);
	}
	
	public virtual void Main()
	{
	}
}
