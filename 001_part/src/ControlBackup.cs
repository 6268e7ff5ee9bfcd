/*
 * Draws an options screen whose toggles read and write the PlayerPrefs keys Sound, Effect,
 * Control, Opponent and SensitivityOffset. Start caches helpers from the main camera, picks layout
 * offsets from the screen width and sets each toggle texture from its stored value. OnGUI then
 * draws a compact layout on a 480-wide screen or a tabbed layout otherwise. Each click flips its
 * key and the shown texture in the same frame, and the back button shows the loader before loading
 * the splash scene.
 */
using UnityEngine;

[System.Serializable]
public class ControlBackup : MonoBehaviour {
    public Texture2D back_iPhone;
    public Texture2D back_iPad;

    public GUISkin Skin;

    public Texture2D on;
    public Texture2D off;
    
    public Texture2D joystick;
    public Texture2D accelerometer;
    
    public Texture2D btnPlaylist;
    
    private Texture2D sound_texture_on;
    public Texture2D control_texture;
    private Texture2D effect_texture_on;
    private Texture2D opponent_texture_on;
    
    private float addHeight;

    public float SensitivityOffset = 1f;

    public int swith = 300;
    public int shight = 10;
    
    private BaseGUIScript baseGUIScript;
    
    public MediaPlayer media;
    public float sizeFactor = 1;
    
    /// <summary>
    /// True shows the sound, effects and playlist tab, and false shows the opponent, sensitivity
    /// and controls tab.
    /// </summary>
    public bool SoundTabClicked = true;
    public Texture2D[] option_iPad;
    public Texture2D[] option;

    // Use this for initialization
    public void Start () {

    baseGUIScript = (BaseGUIScript)Camera.main.GetComponent("BaseGUIScript");
    
    media = (MediaPlayer)Camera.main.GetComponent("MediaPlayer");
    
    // Holds the two tab button textures that setOption picks from option_iPad. It is allocated
    // here because DrawIPadGUI reads both entries.
    option = new Texture2D[2];
    
    if(Screen.width == 480)
    addHeight = 32;
    else
    addHeight = 66;

    // On a 960-wide screen the tabbed layout divides many positions by 1.25, so a label at y 265
    // moves to 212.
    if(Screen.width == 960)
    sizeFactor = 1.25f;
    
    // These run before the first OnGUI so the toggle textures are set, and they store 1 for any
    // unset key.
    SetSoundState();
    SetEffects();
    SetControlState();
    SetOpponentCarState();
    setOption();
    }
    
    public void setOption()
    {	
    	// The active tab shows entries 2 and 1 of option_iPad and the other tab shows 0 and 3, so
    	// both buttons change art when the tab changes.
    	if(SoundTabClicked) 
    	{
    	option[0] = option_iPad[2];
    	option[1] = option_iPad[1];	
    	}
    	else 
    	{
    	option[0] = option_iPad[0];
    	option[1] = option_iPad[3];
    	}
    	
    }

    public void SetSoundState()
    {
    if(GetPreference("Sound") == 1)
	sound_texture_on = on;
    else
	sound_texture_on = off;
    }
    
    public void SetControlState()
    {
    if (GetPreference("Control") == 1)
	control_texture = joystick;
	else
	control_texture = accelerometer;
    }

    public void SetEffects()
    {
    print("Effect " + GetPreference("Effect"));
    if (GetPreference("Effect") == 1)
	effect_texture_on = on;
	else
	effect_texture_on = off;
    }

    public void SetOpponentCarState()
    {
    if(GetPreference("Opponent") == 1)
	opponent_texture_on = on;
    else
	opponent_texture_on = off;
    }

    
    public void OnGUI () {
    GUI.skin = Skin;

    if(Screen.width == 480)
	DrawIPhoneGUI();
	else
	DrawIPadGUI();
    }

    /// <summary>
    /// Plays the click sound and shows the loader from LoadingScript on the main camera before the
    /// level load starts.
    /// </summary>
    public void ShowLoader(){
    baseGUIScript.PlayButtonClickClip();
    	LoadingScript LoadingScript = (LoadingScript)Camera.main.GetComponent("LoadingScript");
    	LoadingScript.ShowLoader();
    }

    public void StartGame () {
    	ShowLoader();
		Application.LoadLevel ("GameScene");
	}
	
	public void ShowSplashScene (){
	ShowLoader();
		Application.LoadLevel ("SplashScene");
	}
    
    
    

    public void DrawIPhoneGUI () {
	// The back button sits 10 pixels plus addHeight above the bottom edge, which is 32 on this
	// screen.
	if (GUI.Button (new Rect (10, Screen.height- back_iPhone.height - 10 - addHeight, back_iPhone.width, back_iPhone.height), back_iPhone ,System.String.Empty)){
		ShowSplashScene();
	}
	
	GUI.Label( new Rect(80 , 70 , 100 , 50) , "SOUND" , "NormalFont_iPhone");
	GUI.Label( new Rect(80 , 110 , 100 , 50) , "EFFECTS", "NormalFont_iPhone");
	GUI.Label( new Rect(80 , 150 , 100 , 50) , "CONTROLS", "NormalFont_iPhone");
	GUI.Label( new Rect(80 , 190 , 100 , 50) , "OPPONENT", "NormalFont_iPhone");
	GUI.Label( new Rect(5 , 213 , 250 , 50) , "(For Trial Race Only)");

	    // A factor of 1.75 draws each toggle at about 57 percent of its texture size.
	    CreateSoundControl(1.75f , 200 , 68);
	    CreateEffects(1.75f , 200 , 108);
	    CreateGamePlayControl(1.75f , 200 , 148);
	    CreateOpponentCarControl(1.75f , 200 , 188);
    }
    
    public void DrawIPadGUI () {
    if (GUI.Button (new Rect (20, Screen.height- back_iPad.height - 18 - addHeight, back_iPad.width, back_iPad.height), back_iPad , System.String.Empty)){
		ShowSplashScene();
	}
	
	if (GUI.Button (new Rect (Screen.width - option[0].width/sizeFactor, 208/sizeFactor, option[0].width/sizeFactor, option[0].height/sizeFactor), option[0],System.String.Empty))
	{
		SoundTabClicked = true;
		setOption();
	}
	
	if (GUI.Button (new Rect (Screen.width - option[1].width/sizeFactor, 300/sizeFactor, option[1].width/sizeFactor, option[1].height/sizeFactor), option[1], System.String.Empty))
	{
		SoundTabClicked = false;
		setOption();
	}

	if(SoundTabClicked)
	{
		GUI.Label( new Rect(250, 265/sizeFactor , 100 , 50) , "SOUND" , "NormalFont_iPad");
		GUI.Label( new Rect(250 , 393/sizeFactor , 100 , 50) , "EFFECTS", "NormalFont_iPad");
		GUI.Label( new Rect(250 , 515/sizeFactor , 100 , 50) , "MY PLAYLIST", "NormalFont_iPad");
	
		// Factor 1 keeps each toggle at texture size, and its row is scaled by sizeFactor like the
		// label beside it.
		CreateSoundControl(1 , 450 , (int)(255/sizeFactor));
	    CreateEffects(1 , 450 , (int)(388/sizeFactor));
	    CreatePlaylistControl(1 , 450 , (int)(505/sizeFactor));
	}
	else
	{
		GUI.Label( new Rect(250 , 265/sizeFactor , 100 , 50) , "OPPONENT", "NormalFont_iPad");
		GUI.Label( new Rect(200 , 300/sizeFactor , 200 , 50) , "(For Trial Race Only)");
		
		
		GUI.Label( new Rect(250 , 393/sizeFactor , 100 , 50) , "SENSITIVITY", "NormalFont_iPad");
		GUI.Label( new Rect(250 , 515/sizeFactor , 100 , 50) , "CONTROLS", "NormalFont_iPad");
			    
	    CreateOpponentCarControl(1 , 450 , (int)(255/sizeFactor));
	    CreateSensitivityControl(1 , 450 , (int)(363/sizeFactor));
	    CreateGamePlayControl(1 , 450 , (int)(505/sizeFactor));	
	}

    }
    
    /// <summary>
    /// Saves the slider value as a float whenever the component is disabled, which also happens
    /// when a scene change destroys it.
    /// </summary>
    public void OnDisable(){
    SetPreference("SensitivityOffset" , SensitivityOffset);
    }

    public void CreateSoundControl ( float factor , int left , int top) {
    if (GUI.Button (new Rect (left, top, sound_texture_on.width / factor, sound_texture_on.height / factor), sound_texture_on , System.String.Empty)) {
	 	// Sound 0 becomes 1 and calls SetMute(false), and 1 becomes 0 and calls SetMute(true). Any
	 	// other stored value leaves the button with no effect.
	 	if (GetPreference("Sound") == 0) {
			SetPreference("Sound" ,1);
			sound_texture_on = on;
			baseGUIScript.PlayButtonClickClip();
			
			SetAudioListenerActive(false);
	    }
	    else if(GetPreference("Sound") == 1) {
	    SetPreference("Sound" ,0);
	    sound_texture_on = off;
	    baseGUIScript.PlayButtonClickClip();
		
		SetAudioListenerActive(true);
		}
	    }
    }
    
    public void SetAudioListenerActive( bool isMuted){
    // Looks up BackgroundAudioScript on the object named AudioListener on every click.
    BackgroundAudioScript _backgroundAudioScript = (BackgroundAudioScript)GameObject.Find("AudioListener").GetComponent("BackgroundAudioScript");
    _backgroundAudioScript.SetMute(isMuted);
    }

    public void CreateGamePlayControl (float factor , int left , int top) {
	    // Width is divided by both factor and sizeFactor but height only by factor, so on a 960
	    // screen this button is narrower than its texture's proportions.
	    if (GUI.Button (new Rect (left, top , control_texture.width / factor / sizeFactor, control_texture.height / factor), control_texture , System.String.Empty)) {
	    // Control toggles between 1 (joystick) and 2, and any value other than 1 resets to 1.
	    if (GetPreference("Control") == 1) {
	    baseGUIScript.PlayButtonClickClip();
	    SetPreference("Control" , 2);
	    control_texture = accelerometer;
	    }
	    else
	    {
	    baseGUIScript.PlayButtonClickClip();
	    SetPreference("Control" , 1);
	    control_texture = joystick;
	    }
	    }
	    Debug.Log("Controls "+GetPreference("Control"));
    }
    
    public void CreateOpponentCarControl(float factor , int left , int top){
    if (GUI.Button (new Rect(left , top , on.width / factor  , on.height / factor), opponent_texture_on , System.String.Empty)) {
	    // Opponent toggles between 0 and 1, and other values stay unchanged. The hit rect uses the
	    // on texture's size whatever texture is shown.
	    if (GetPreference("Opponent") == 0) {
		    baseGUIScript.PlayButtonClickClip();
		    SetPreference("Opponent" , 1);
		    opponent_texture_on = on;
	    }
	    else if(GetPreference("Opponent") == 1) {
	    	baseGUIScript.PlayButtonClickClip();
	    SetPreference("Opponent" , 0);
	    opponent_texture_on = off;
		}
	    }
    }
    
    public void CreatePlaylistControl (float factor , int left , int top) {
    if (GUI.Button (new Rect(left , top , btnPlaylist.width/factor , btnPlaylist.height/factor),btnPlaylist,System.String.Empty))
    {
    baseGUIScript.PlayButtonClickClip();
   	media.ShowMediaPicker();
    }
    }

    public void CreateEffects (float factor , int left , int top) {
    if (GUI.Button (new Rect(left , top , on.width / factor  , on.height / factor), effect_texture_on , System.String.Empty)) {
	    // Effect 0 becomes 1 and any other value becomes 0.
	    if (GetPreference("Effect") == 0) {
		    SetPreference("Effect" , 1);
		    effect_texture_on = on;
			baseGUIScript.PlayButtonClickClip();
	    }
	    else{
	    	SetPreference("Effect" , 0);
	    	effect_texture_on = off;
			baseGUIScript.PlayButtonClickClip();
		}
	    }
    }

   public void CreateSensitivityControl(float factor , int left , int top){
		    // Reloads the stored value every frame. The empty string only selects the float
		    // overload, which stores 1 when the key is missing.
		    SensitivityOffset = GetPreference("SensitivityOffset" , "");
		    Debug.Log("Preference sensitivity"+SensitivityOffset);
	 	    // The slider keeps values between 0.5 and 2.0, and each drawn frame saves the value
	 	    // back.
	 	    SensitivityOffset = GUI.HorizontalSlider(new Rect (left , top + 30 , 350 , 30), SensitivityOffset, 0.5f, 2.0f);
		    SetPreference("SensitivityOffset" , SensitivityOffset);
    }

    /// <summary>
    /// A missing key is first written as 1, so on first run sound, effects and opponent are on and
    /// the joystick is chosen.
    /// </summary>
    public int GetPreference( string key) {
	if(!PlayerPrefs.HasKey(key))
	SetPreference(key , 1);

	return PlayerPrefs.GetInt(key);
	}

	/// <summary>
	/// Float counterpart; the second parameter is never read.
	/// </summary>
	public float GetPreference( string key , string Float) {
	if(!PlayerPrefs.HasKey(key))
	SetPreference(key , 1f);

	return PlayerPrefs.GetFloat(key);
	}

	public void SetPreference( string key , int v) {
	PlayerPrefs.SetInt(key , v);
	}

	public void SetPreference( string key , float v) {
	PlayerPrefs.SetFloat(key , v);
	}
}
