/*
 * Runs the settings menu: it draws buttons for the control scheme and opponent cars plus a
 * sensitivity slider, and stores each choice in PlayerPrefs. Start looks up helper components on
 * the main camera and must run InitializeTextures before any drawing, because that call loads the
 * resolution-specific textures and sets the layout offsets DrawGUI reads. Each OnGUI pass calls
 * DrawGUI, whose Create*Control helpers read and write the preferences directly, so stored values
 * change as soon as a button is pressed or the slider moves. Leaving goes through ShowLoader and a
 * scene load, from the back button or Escape.
 */
using UnityEngine;
using System;

[Serializable]
public class ControlOptionScript : MonoBehaviour
{
	public Texture2D back_iPhone;
	public Texture2D back_iPad;
	public GUISkin Skin;

	public Texture2D on;
	public Texture2D off;
	public Texture2D joystick;
	public Texture2D accelerometer;
	public Texture2D btnPlaylist;
	public Texture2D control_texture;

	Texture2D opponent_texture_on;
	/// <summary>
	/// Vertical shift for the back button and the label rows; set per resolution bucket in
	/// InitializeTextures.
	/// </summary>
	float addHeight = 0; 

	public float SensitivityOffset = 1f;
	public int swith = 300;
	public int shight = 10;
	BaseGUIScript baseGUIScript;

	public MediaPlayer media;
	public float sizeFactor = 1;
	public bool SoundTabClicked = true;
	public Texture2D[] option_iPad;
	public Texture2D[] option;
	public Texture2D btnMusic_iPad;
	public Texture2D btnMusic_iPhone;
	public Texture2D btnback,pageIcon;

	public string DevicePrefix;
	public string textFont;
	public float addX = 0;
	public float addY = 0;
	public float factor = 1f;
	public float buttonAlignment = 1f;
	public float subHeight = 1f;
	public string trialFont = "";
	/// <summary>
	/// Bottom margin subtracted from the back button's top edge; both InitializeTextures and
	/// DrawGUI overwrite it according to screen size.
	/// </summary>
	int incrementHeight = 1;
	/// <summary>
	/// Left edge of the label column: 80 by default, 130 for the 1024 bucket, and 250 once DrawGUI
	/// sees a screen wider than 1024.
	/// </summary>
	int controlsLeftPos = 1;
	public virtual void  Start (){
		baseGUIScript = (BaseGUIScript)Camera.main.GetComponent("BaseGUIScript");
		media = (MediaPlayer)Camera.main.GetComponent("MediaPlayer");

		InitializeTextures();

		option = new Texture2D[2];
		// Both state setters go through GetPreference, which writes 1 for a missing key, so a
		// first run shows the accelerometer and the opponent-on texture.
		SetControlState ();
		SetOpponentCarState ();
		// OnDisable stores this back, so it starts from the stored percentage where no slider runs.
		SensitivityOffset = PlayerPrefs.GetInt("SensitivityOffset", 100) / 100f;
	}

	public virtual void  SetControlState (){
		if (GetPreference ("Control") == 1) {
			control_texture = accelerometer;
		} else {
			control_texture = joystick;
		}
	}

	public virtual void  SetOpponentCarState (){
		if (GetPreference ("Opponent") == 1) {
			opponent_texture_on = on;
		} else {
			opponent_texture_on = off;
		}
	}
	
	public virtual void  ShowLoader (){
		// Plays the click sound and shows the loading overlay before the caller starts the scene
		// load.
		baseGUIScript.PlayButtonClickClip();
		LoadingScript scr = (LoadingScript)Camera.main.GetComponent("LoadingScript");
		scr.ShowLoader();
	}
	
	public virtual void  StartGame (){
		ShowLoader();
		Application.LoadLevel("GameScene");
	}
	
	public virtual void  ShowSplashScene (){
		ShowLoader();
		Application.LoadLevel("SplashScene");
	}
	
	public virtual void  StartSoundOptionsScene (){
		ShowLoader();
		Application.LoadLevel("SoundOptionsScene");
	}

	public virtual void  OnGUI (){
		GUI.skin = Skin;
		// Cleared on every GUI pass so the shared settings button stays hidden while this menu is
		// up.
		baseGUIScript.showSettingButton = false;
		DrawGUI ();
	}

	public virtual void  DrawGUI (){
		float availHeight = 0;
		int offSet = 0;
		int visibleSpace = 0;

		// Extra spacing by width: a screen exactly 1024 wide gets availHeight 50 and offSet 40.
		// Wider screens also pass the next check and end with 70 and 60, plus a wider left margin.
		// Below 1024 both stay zero.
		if (Screen.width>=1024) {
			availHeight = 50;
			offSet = 40;
		}

		if (Screen.width>1024) {
			availHeight = 70;
			offSet = 60;
			controlsLeftPos = 250;

			visibleSpace = 120;
			incrementHeight = 18;
		}

		if (GUI.Button (new Rect (10, Screen.height - btnback.height - buttonAlignment + factor - addHeight - incrementHeight, (float)btnback.width, (float)btnback.height), btnback,"")) {
			ShowSplashScene();
		}

		if (pageIcon != null) {
			GUI.DrawTexture (new Rect (Screen.width - pageIcon.width - 20, 20 , pageIcon.width, pageIcon.height), pageIcon);
		}
			
		GUI.Label (new Rect(controlsLeftPos, 110-subHeight+ addHeight/sizeFactor + offSet, 100+addX, 50), "CONTROLS", textFont);

		GUI.Label (new Rect(controlsLeftPos, 150-subHeight+ addHeight/sizeFactor + addY + (availHeight/2) + offSet, 100+addX, 50), "OPPONENT",textFont);
		GUI.Label (new Rect(controlsLeftPos/1.4f, 180-subHeight+ addHeight/sizeFactor + addY+ (availHeight/2) + offSet, 250, 50), "(For Trial Race Only)", trialFont);
		
		CreateGamePlayControl(2f, (int)(180 + addX + availHeight + visibleSpace), (int)(100  + addHeight - addY - subHeight + offSet));
		CreateOpponentCarControl(2, (int)(180 + addX + availHeight + visibleSpace), (int)(140  + addHeight-subHeight + (availHeight/2) + offSet));

		// The sensitivity row is drawn only above 480 pixels wide, so the smallest layout leaves
		// the stored value untouched.
		if(Screen.width > 480){
			GUI.Label (new Rect(controlsLeftPos, 220-subHeight + addHeight/sizeFactor + addY + availHeight + offSet, 100+addX, 50), "SENSITIVITY",textFont);		
			CreateSensitivityControl(2, (int)(180 + addX + availHeight + visibleSpace), (int)(180  + addHeight + availHeight + offSet));
		}
		
		Debug.Log ("Car.Controls " + GetPreference ("Control"));
	}

	public virtual void  InitializeTextures (){
		int width = 480;
		
		// Buckets the screen width into one of three asset sets: under 800 uses 480, 800 to 1023
		// uses 800, and 1024 or more uses 1024. For an 800-wide screen DevicePrefix becomes
		// "800/800_", so textures load from Resources as "800/800_on" and so on.
		if (Screen.width<800) {
			width = 480;
		} else if (Screen.width>=800 && Screen.width<1024) {
			width = 800;
		} else if (Screen.width>=1024) {
			width = 1024;
		}
		
		DevicePrefix = width + "/"+ width + "_";
		
		on = (Texture2D)Resources.Load(DevicePrefix + "on");
		off = (Texture2D)Resources.Load(DevicePrefix + "off");
		btnback = (Texture2D)Resources.Load (DevicePrefix + "back");
		pageIcon = (Texture2D)Resources.Load (DevicePrefix + "settings_page");
		
		accelerometer = (Texture2D)Resources.Load(DevicePrefix + "accelerometer");
		joystick = (Texture2D)Resources.Load(DevicePrefix + "joystick");
		
		controlsLeftPos = 80;
		
		// The 480 bucket uses the small fonts and halves label offsets through sizeFactor 2; the
		// other buckets share the iPad fonts and then get per-size tweaks.
		if(width == 480){ //iPhone
				sizeFactor = 2;
				
				addHeight = 34;
				textFont = "NormalFont_iPhone";
				addX = 0;
				addY = 0; 
				factor = 2;
				buttonAlignment = 7;
				factor = 2;
				incrementHeight = 8;
				subHeight = 40;
				trialFont = "opnentCar";
		}else{
				textFont = "NormalFont_iPad";
				addX = 60;
				addY = 20;
				factor = 2.7f;
				incrementHeight = 18;
				trialFont = "opnentCar_800px";
				
				if(width == 800){ //iPad
					sizeFactor = 1.5f;
					addHeight = 52;
					buttonAlignment = 7;
					incrementHeight = 12;
				}else if(width == 960 || width == 1024 || Screen.width == 1280){ //iPad3
					sizeFactor = 1.25f;

					addHeight = 66;
					buttonAlignment = -2;
					incrementHeight = 12;
					controlsLeftPos = 130;
				}
		}
	}

	public virtual void  DrawIPhoneGUI (){
		
		if (btnMusic_iPhone != null) {
			if (GUI.Button (new Rect (Screen.width-btnMusic_iPhone.width - 75, (Screen.height - btnMusic_iPhone.height - 0)-addHeight , btnMusic_iPhone.width, btnMusic_iPhone.height), btnMusic_iPhone,"")) {
				StartSoundOptionsScene();
			}
		}
		
		if (GUI.Button (new Rect (10, Screen.height - back_iPhone.height - 10-addHeight, back_iPhone.width, back_iPhone.height), back_iPhone,"")) {
			ShowSplashScene();
		}

		GUI.Label (new Rect(80,110, 100, 50), "CONTROLS", "NormalFont_iPhone");
		GUI.Label (new Rect(80,150, 100, 50), "OPPONENT","NormalFont_iPhone");
		GUI.Label (new Rect(40,173, 250, 50), "(For Trial Race Only)", "opnentCar");
		
		CreateGamePlayControl(2, 180,108);
		CreateOpponentCarControl(2, 180,148  );
	}
	
	public virtual void  DrawIPadGUI (){	
		if (btnMusic_iPad != null) {
			if (GUI.Button (new Rect (Screen.width-btnMusic_iPad.width - 130, (Screen.height - btnMusic_iPad.height - 16)-addHeight, btnMusic_iPad.width, btnMusic_iPad.height),btnMusic_iPad,"")) {
				StartSoundOptionsScene();
			}
		}
		
		if (GUI.Button (new Rect (20, Screen.height - back_iPad.height-18-addHeight, back_iPad.width, back_iPad.height), back_iPad,"")) {
			ShowSplashScene();
		}
		
		// Positions here divide by sizeFactor; for example, 265 / 1.25 = 212 for the 1024 bucket.
		GUI.Label (new Rect(250,265/sizeFactor, 100, 50), "OPPONENT","NormalFont_iPad");
		GUI.Label (new Rect(200,300/sizeFactor, 200, 50), "(For Trial Race Only)", "opnentCar");
		
		GUI.Label (new Rect(250,393/sizeFactor, 100, 50), "SENSITIVITY","NormalFont_iPad");
		GUI.Label (new Rect(250,515/sizeFactor, 100, 50), "CONTROLS","NormalFont_iPad");
		
		CreateOpponentCarControl(1,400,(int)(255/sizeFactor));
		CreateSensitivityControl(1,400,(int)(363/sizeFactor));
		CreateGamePlayControl(1,400,(int)(505/sizeFactor));
	}
	
	public virtual void  OnDisable (){
		// Stored as a whole percentage, so 1.234 becomes 123, matching what Start and
		// CreateSensitivityControl read back.
		int temp = Mathf.RoundToInt(SensitivityOffset * 100);
		
		SetPreference("SensitivityOffset",temp);
	}
	
	public virtual void  SetAudioListenerActive (bool isMuted){
		// Finds the object named AudioListener and passes the mute flag to its
		// BackgroundAudioScript.
		BackgroundAudioScript scr = (BackgroundAudioScript)GameObject.Find ("AudioListener").GetComponent ("BackgroundAudioScript");
		scr.SetMute (isMuted);
	}
	
	public virtual void  CreateGamePlayControl (float factor, int left, int top){
		if (GUI.Button (new Rect (left, top, control_texture.width, control_texture.height), control_texture, "")) {
			if (GetPreference ("Control") == 1) {
				baseGUIScript.PlayButtonClickClip ();
				SetPreference ("Control", 2);
				control_texture = accelerometer;
			} else {
				baseGUIScript.PlayButtonClickClip ();
				SetPreference ("Control", 1);
				control_texture = joystick;
			}
		}
		
		// Runs after the click branch on every call and reassigns the texture from the stored
		// value (1 gives accelerometer, anything else gives joystick), so the texture set inside
		// the branch does not last past this line.
		SetControlState ();
		
		Debug.Log ("Controls " + GetPreference ("Control"));
	}
	
	public virtual void  CreateOpponentCarControl (float factor, int left, int top){	
		// Clicks flip the Opponent preference between 0 and 1; the button is sized from the on
		// texture whichever image it shows.
		if (GUI.Button (new Rect (left, top, on.width, on.height), opponent_texture_on,"")) {
			if (GetPreference ("Opponent") == 0) {
				baseGUIScript.PlayButtonClickClip ();
				SetPreference ("Opponent", 1);
				opponent_texture_on = on;
			} else {
				baseGUIScript.PlayButtonClickClip ();
				SetPreference ("Opponent", 0);
				opponent_texture_on = off;
			}
		}
	}

	public virtual void  CreateSensitivityControl (float factor, int left, int top){
		// Round-trips through an integer percentage on each pass. A stored 150 reads as 1.5, the
		// slider returns the possibly dragged value, and that value is written back rounded, so
		// 1.234 becomes 123. The value therefore settles in steps of 0.01.
		SensitivityOffset = GetPreference("SensitivityOffset");		
		SensitivityOffset /= 100;		
		Debug.Log ("Preference sensitivity" + SensitivityOffset);
		SensitivityOffset = GUI.HorizontalSlider(new Rect(left, top+30 + addY,  350, 30), SensitivityOffset, 0.5f, 2.0f);
		int sensitivity = Mathf.RoundToInt(SensitivityOffset * 100);
		SetPreference("SensitivityOffset", sensitivity);
	}
	
	public virtual void  Update (){
		// Escape, which is also the Android back button, returns to the splash scene just like the
		// on-screen back button.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ShowSplashScene();
		}
	}
	
	/// <summary>
	/// Missing keys are created with 1, so every integer setting read here defaults to 1 and exists
	/// in PlayerPrefs after the first read.
	/// </summary>
	public virtual int GetPreference ( string key){
		if (!PlayerPrefs.HasKey(key)) {
			SetPreference (key, 1);
		}
		
		return PlayerPrefs.GetInt (key);
	}
	
	/// <summary>
	/// The second argument only selects this float overload, and its value is ignored. A missing
	/// key is created as 1f.
	/// </summary>
	public virtual float GetPreference ( string key, String Float){
		if (!PlayerPrefs.HasKey(key)) {
			SetPreference (key, 1f);
		}		
		return PlayerPrefs.GetFloat (key);
	}

	public virtual void  SetPreference ( string key,  int v){		
		PlayerPrefs.SetInt (key, v);
	}
	
	public virtual void  SetPreference ( string key,  float v){
		PlayerPrefs.SetFloat (key, v);
	}
}
