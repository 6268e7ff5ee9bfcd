using System;
using Boo.Lang;
using UnityEngine;
using Math = System.Math;
[Serializable]
public class SoundOptionScript : MonoBehaviour
{
	public Texture2D back_iPhone;
	public Texture2D back_iPad;
	public Texture2D btnback;
	public GUISkin Skin;
	public Texture2D on;
	public Texture2D off;
	public Texture2D btnPlaylist;
	Texture2D sound_texture_on;
	Texture2D effect_texture_on;
	Texture2D opponent_texture_on;
	float addHeight;
	BaseGUIScript baseGUIScript;
	public MediaPlayer media;
	public float sizeFactor = 1;
	public bool SoundTabClicked = true;
	public Texture2D[] option_iPad;
	public string DevicePrefix = string.Empty;
	public Texture2D pageIcon;
	public string textFont;
	float buttonAlignment;
	float factor;
	int incrementHeight = 1;
	public float subHeight = 1f;
	public SoundOptionScript()
    {
    }
	public virtual void Start()
	{
		// OnGUI uses baseGUIScript every frame, so it must be found on the main camera here.
		baseGUIScript = (BaseGUIScript)Camera.main.GetComponent("BaseGUIScript");
		media = (MediaPlayer)Camera.main.GetComponent("MediaPlayer");
		InitializeTextures();
		SetSoundState();
		SetEffects();
	}
	public virtual void SetSoundState()
	{
		if (GetPreference("Sound") == 1)
		{
			sound_texture_on = on;
		}
		else
		{
			sound_texture_on = off;
		}
	}
	public virtual void SetEffects()
	{
		print(Boo.Lang.Runtime.RuntimeServices.op_Addition("Effect ", (((object)GetPreference("Effect")))));
		if (GetPreference("Effect") == 1)
		{
			effect_texture_on = on;
		}
		else
		{
			effect_texture_on = off;
		}
	}
	public virtual void SetOpponentCarState()
	{
		if (GetPreference("Opponent") == 1)
		{
			opponent_texture_on = on;
		}
		else
		{
			opponent_texture_on = off;
		}
	}
	public virtual void OnGUI()
	{
		GUI.skin = Skin;
		// Clears the shared music button flag on every frame this screen draws.
		baseGUIScript.showMusicButton = false;
		DrawGUI();
	}
	public virtual void ShowLoader()
	{
		baseGUIScript.PlayButtonClickClip();
		LoadingScript loader = (LoadingScript)Camera.main.GetComponent("LoadingScript");
		loader.ShowLoader();
	}
	public virtual void StartGame()
	{
		ShowLoader();
		Application.LoadLevel("GameScene");
	}
	public virtual void ShowSplashScene()
	{
		ShowLoader();
		Application.LoadLevel("SplashScene");
	}
	public virtual void DrawGUI()
	{
		float controlTypeOffSetY = 0;
		if (Screen.width >= 1024)
		{
			controlTypeOffSetY = 10f;
		}
		// Example for the 480 bucket: a 40-pixel back texture on a 320-high screen gives y =
		// 320-40-34-7+2-8 = 233.
		if (GUI.Button(new Rect(10, Screen.height - btnback.height - addHeight - buttonAlignment + factor - incrementHeight, btnback.width, btnback.height), btnback, ((GUIStyle)(""))))
		{
			ShowSplashScene();
		}
		if (pageIcon != null)
		{
			GUI.DrawTexture(new Rect(Screen.width - pageIcon.width - 20, 20, pageIcon.width, pageIcon.height), pageIcon);
		}
		// Rows start below a top band of 5% of the height and are spaced by the on texture's
		// height. Example: height 768 and a 60-pixel texture give topSection 38 (38.4 truncated),
		// top 38+180 = 218, and the EFFECTS row at 338 before offsets.
		int topSection = ((int)(Screen.height * .05f));
		int bodySection = ((int)(Screen.height * .30f));
		int footerSection = Screen.height - topSection - bodySection;
		int height = on.height;
		// Labels start a quarter of the width in, so toggles at fieldWidth*2 begin at the screen's
		// midpoint.
		int fieldWidth = ((int)(Screen.width * .25f));
		int leftOffSet = fieldWidth;
		int top = topSection + height * 3;
		GUI.Label(new Rect(leftOffSet, top + (addHeight / 3) - subHeight, fieldWidth, height), "SOUND", ((GUIStyle)(textFont)));
		GUI.Label(new Rect(leftOffSet, top + (height * 2) + (addHeight / 3) - subHeight, fieldWidth, height), "EFFECTS", ((GUIStyle)(textFont)));
		// Factor 1 draws toggles at texture size; controlTypeOffSetY lowers them 10 pixels on
		// screens 1024 and wider.
		CreateSoundControl(1, (fieldWidth * 2), ((int)(top - subHeight + controlTypeOffSetY)));
		CreateEffects(1, (fieldWidth * 2), ((int)(top + (height * 2) - subHeight + controlTypeOffSetY)));
	}
	public virtual void DrawIPhoneGUI() // iPhone
	{
		if (GUI.Button(new Rect(10, Screen.height - back_iPhone.height - 10 - addHeight, back_iPhone.width, back_iPhone.height), back_iPhone, ((GUIStyle)(""))))
		{
			ShowSplashScene();
		}
		GUI.Label(new Rect(80, 110, 100, 50), "SOUND", ((GUIStyle)(("NormalFont_iPhone"))));
		GUI.Label(new Rect(80, 150, 100, 50), "EFFECTS", ((GUIStyle)(("NormalFont_iPhone"))));
		GUI.Label(new Rect(80, 190, 100, 50), "MY PLAYLIST", ((GUIStyle)(("NormalFont_iPhone"))));
		CreateSoundControl(2, 200, 108);
		CreateEffects(2, 200, 148);
		CreatePlaylistControl(2, 200, 188);
	}
	public virtual void DrawIPadGUI()
	{
		if (GUI.Button(new Rect(20, Screen.height - back_iPad.height - 16 - addHeight, back_iPad.width, back_iPad.height), back_iPad, ((GUIStyle)(""))))
		{
			ShowSplashScene();
		}
		GUI.Label(new Rect(250, 265 / sizeFactor, 100, 50), "SOUND", ((GUIStyle)(("NormalFont_iPad"))));
		GUI.Label(new Rect(250, 393 / sizeFactor, 100, 50), "EFFECTS", ((GUIStyle)(("NormalFont_iPad"))));
		GUI.Label(new Rect(250, 515 / sizeFactor, 100, 50), "MY PLAYLIST", ((GUIStyle)(("NormalFont_iPad"))));
		CreateSoundControl(1, 450, (((int)(255 / sizeFactor))));
		CreateEffects(1, 450, (((int)(388 / sizeFactor))));
		CreatePlaylistControl(1, 450, (((int)(505 / sizeFactor))));
	}
	/// <summary>
	/// Button size is the texture size divided by factor. Stored 1 means sound on: switching from 0
	/// to 1 passes false as the mute argument.
	/// </summary>
	public virtual void CreateSoundControl(float factor, int left, int top)
	{
		if (GUI.Button(new Rect(left, top, sound_texture_on.width / factor, sound_texture_on.height / factor), sound_texture_on, ((GUIStyle)(""))))
		{
			if (GetPreference("Sound") == 0)
			{
				SetPreference("Sound", 1);
				sound_texture_on = on;
				baseGUIScript.PlayButtonClickClip();
				SetAudioListenerActive(false);
			}
			else
			{
				SetPreference("Sound", 0);
				sound_texture_on = off;
				baseGUIScript.PlayButtonClickClip();
				SetAudioListenerActive(true);
			}
		}
	}
	/// <summary>
	/// Finds the object named AudioListener on each call and forwards the flag to its
	/// BackgroundAudioScript.
	/// </summary>
	public virtual void SetAudioListenerActive(bool isMuted)
	{
		BackgroundAudioScript background = ((BackgroundAudioScript)(GameObject.Find("AudioListener").GetComponent("BackgroundAudioScript")));
		background.SetMute(isMuted);
	}
	public virtual void CreatePlaylistControl(float factor, int left, int top)
	{
		if (GUI.Button(new Rect(left, top, btnPlaylist.width / factor, btnPlaylist.height / factor), btnPlaylist, ((GUIStyle)(""))))
		{
			baseGUIScript.PlayButtonClickClip();
			media.ShowMediaPicker();
		}
	}
	public virtual void CreateEffects(float factor, int left, int top)
	{
		// The button is sized from the on texture in either state.
		if (GUI.Button(new Rect(left, top, on.width / factor, on.height / factor), effect_texture_on, ((GUIStyle)(""))))
		{
			if (GetPreference("Effect") == 0)
			{
				SetPreference("Effect", 1);
				effect_texture_on = on;
				baseGUIScript.PlayButtonClickClip();
			}
			else
			{
				SetPreference("Effect", 0);
				effect_texture_on = off;
				baseGUIScript.PlayButtonClickClip();
			}
		}
	}
	/// <summary>
	/// appropriate textures depending upon the screen size
	/// </summary>
	public virtual void InitializeTextures()
	{
		// Snaps the width to a bucket, 480 below 800, 800 below 1024, else 1024, which picks the
		// Resources folder; width 960 loads "800/800_" textures.
		int screenWidth = 480;
		if (Screen.width < 800)
		{
			screenWidth = 480;
		}
		else if (Screen.width >= 800 && Screen.width < 1024)
		{
			screenWidth = 800;
		}
		else if (Screen.width >= 1024)
		{
			screenWidth = 1024;
		}
		DevicePrefix = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition((((object)screenWidth)), "/"), (((object)screenWidth))), "_");
		on = ((Texture2D)(Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(DevicePrefix, "on"))));
		off = ((Texture2D)(Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(DevicePrefix, "off"))));
		btnback = ((Texture2D)(Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(DevicePrefix, "back"))));
		pageIcon = ((Texture2D)(Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(DevicePrefix, "sound_page"))));
		// Default offset; only the branches for widths of 1024 and up change it to -2.
		buttonAlignment = 7;
		if (screenWidth == 480)
		{
			sizeFactor = 2;
			addHeight = 34;
			textFont = "NormalFont_iPhone";
			factor = 2;
			incrementHeight = 8;
			subHeight = -10;
		}
		else
		{
			textFont = "NormalFont_iPad";
			factor = 2.7f;
			// screenWidth holds a bucket value here, so this branch covers every width from 800 to
			// 1023, the next one a real width of exactly 1024 and the last wider screens.
			if (screenWidth >= 800 && screenWidth < 1024)
			{
				sizeFactor = 1.5f;
				addHeight = 52;
				incrementHeight = 12;
				subHeight = 30;
			}
			else if (screenWidth == 960 || Screen.width == 1024)
			{
				sizeFactor = 1.25f;
				addHeight = 66;
				buttonAlignment = -2;
				incrementHeight = 12;
				subHeight = 0;
			}
			else if (Screen.width > 1024)
			{
				sizeFactor = 1.25f;
				addHeight = 66;
				buttonAlignment = -2;
				incrementHeight = 18;
				subHeight = 10;
			}
		}
	}
	public virtual void Update()
	{
		// Escape, which Unity also reports for the Android back key, returns to SplashScene.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ShowSplashScene();
		}
	}
	/// <summary>
	/// Missing keys default to 1 here, unlike the 0 used elsewhere, so sound and effects read as on
	/// until toggled.
	/// </summary>
	public virtual int GetPreference(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			SetPreference(key, 1);
		}
		return PlayerPrefs.GetInt(key);
	}
	/// <summary>
	/// The second argument only selects this float overload, and its value is never read.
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
	public virtual void SetPreference(string key, float v)
	{
		PlayerPrefs.SetFloat(key, v);
	}
	public virtual void Main()
	{
	}
}
