/*
 * Draws a menu screen with Unity's immediate-mode GUI: a full-screen background plus image buttons
 * that open the sound options, the control options, a help overlay and a leaderboard hook. Start
 * adds an AudioSource for click sounds. It then loads textures from Resources by screen-width
 * bucket (480, 800 or 1024), which also sets the offsets DrawGUI uses. OnGUI only calls DrawGUI,
 * so DrawIPadGUI and DrawIPhoneGUI run only when an override calls them. Settings live in
 * PlayerPrefs through GetPreference and SetPreference, which store a default the first time a key
 * is read.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseGUIScript : MonoBehaviour
{
    public AudioClip buttonClickAudioClip;

    /// <summary>
    /// Created in Start, so PlayButtonClickClip needs Start to have run first.
    /// </summary>
    private AudioSource buttonClickAudioSource;

    public Texture2D background_iPhone;
    public Texture2D background_iPad;
    public Texture2D background_iPhone2x;
    public Texture2D settings_iPhone;
    public Texture2D settings_iPad;
    public Texture2D help_iPhone;
    public Texture2D help_iPad;
    public Texture2D back_iPhone;
    public Texture2D back_iPad;
    public Texture2D gamecenter_iPhone;
    public Texture2D gamecenter_iPad;
    public GUISkin Skin;
    public Texture2D pageIcon_iPhone;
    public Texture2D pageIcon_iPad;
    public bool showHelpWindow;
    public Texture2D helpWindow_iPad;
    public Texture2D helpWindow_iPhone;
    public Texture2D helpWindow_iPhone2x;
    /// <summary>
    /// Starts at the full screen size; the help window is drawn in it, and each frame the rect
    /// returned by GUI.Window is stored back here.
    /// </summary>
    private Rect windowRect = new Rect(0, 0, Screen.width, Screen.height);
    /// <summary>
    /// Extra lift of the bottom button row above the screen's bottom edge, set to 32 or 50 by
    /// InitializeTextures.
    /// </summary>
    private float addHeight = 0;
    private MediaPlayer media;
    public bool showCoinWindow;
    public Texture2D btnMusic_iPad;
    public Texture2D btnMusic_iPhone;

    public Texture2D help;
    public Texture2D back;
    public Texture2D btnMusic;
    public Texture2D settings;
    public Texture2D background;
    public Texture2D gamecenter;
    public Texture2D helpWindow;
    /// <summary>
    /// Folder and file prefix that every Resources.Load name is appended to, for example "800/800_"
    /// for the 800 bucket.
    /// </summary>
    public string DevicePrefix;

    /// <summary>
    /// addX, factor and incrementHeight are overwritten by InitializeTextures in Start, so these
    /// initial values only hold until then.
    /// </summary>
    public int addX = 0;
    public bool showMusicButton = true;
    public bool showSettingButton = true;
    public bool showHelpButton = true;
    public int factor = 1;
    public int incrementHeight = 1;

    public virtual void Awake()
    {
        // Needs a GameObject named AudioListener that carries BackgroundAudioScript, because
        // SetVolume is called on the result straight away.
        var currentAudio = (BackgroundAudioScript)GameObject.Find("AudioListener").GetComponent("BackgroundAudioScript");

        media = (MediaPlayer)Camera.main.GetComponent("MediaPlayer");

        currentAudio.SetVolume();
    }

    public virtual void Start()
    {
        // Added to this object at run time; loop is turned off so each click plays its clip once.
        buttonClickAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));

        buttonClickAudioSource.loop = false;

        InitializeTextures();
    }

    public virtual void Update()
    {
        // Escape loads SplashScene only while the help window is open and is ignored otherwise.
        if (Input.GetKeyDown(KeyCode.Escape) && showHelpWindow)
        {
            Application.LoadLevel("SplashScene");
        }
    }

    public virtual void OnGUI()
    {
        // GUI.skin holds only for the current OnGUI call, so it is set again before every draw.
        GUI.skin = Skin;
        DrawGUI();
    }

    public virtual float GetVartualCurrencyAmount()
    {
        // On first read the key is created with 0, so a new player starts with no currency.
        if (!PlayerPrefs.HasKey("VartualAmount")) PlayerPrefs.SetFloat("VartualAmount", 0);

        return PlayerPrefs.GetFloat("VartualAmount");
    }


    public virtual void DrawGUI()
    {
        // Drawn first so every button that follows renders on top of it.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
        
        // The music button sits 130 plus addX pixels from the right edge. The settings and help
        // buttons each follow one texture width plus 30% further right. For example, with a
        // 100-wide music texture, xPos2 = xPos + 130.
        // A texture that did not load counts as 0 wide.
        var musicWidth = btnMusic != null ? btnMusic.width : 0;
        var settingsWidth = settings != null ? settings.width : 0;
        var xPos = (Screen.width - musicWidth) - 130 - addX;
        var xPos2 = xPos + musicWidth + Mathf.RoundToInt(musicWidth * 0.3F);

        var xPos3 = xPos2 + settingsWidth + Mathf.RoundToInt(settingsWidth * 0.3F);

        // When the settings button is hidden, the music button moves into the settings slot at
        // xPos2, so the row has no gap on the left.
        if (btnMusic != null && showMusicButton)
        {
            if (!showSettingButton)
            {
                // The button's top is the screen height minus its own height, factor and
                // addHeight. For example, in the 480 bucket a 60-high texture on a 320-high screen
                // gives 320 - 60 - 12 - 32 = 216.
                if (GUI.Button(new Rect(xPos2, Screen.height - btnMusic.height - factor - addHeight, btnMusic.width, btnMusic.height), btnMusic, string.Empty))
                {
                    StartSoundOptionsScene();
                }
            }
            else
            {
                if (GUI.Button(new Rect(xPos, Screen.height - btnMusic.height - factor - addHeight, btnMusic.width, btnMusic.height), btnMusic, string.Empty))
                {
                    StartSoundOptionsScene();
                }
            }
        }

        
        if (settings != null && showSettingButton)
        {
            if (GUI.Button(new Rect(xPos2, Screen.height - settings.height - factor - addHeight, settings.width, settings.height), settings, string.Empty))
            {
                StartOptionsScene();
            }
        }

        if (help != null && showHelpButton)
        {
            if (GUI.Button(new Rect(xPos3, Screen.height - help.height - factor - addHeight, help.width, help.height), help, string.Empty))
            {
                StartHelpScene();
            }
        }

        if (gamecenter != null)
        {
            // The x position equals the texture's own width, so the gap to the left edge is as
            // wide as the button.
            if (GUI.Button(new Rect(gamecenter.width, Screen.height - gamecenter.height - factor - addHeight, gamecenter.width, gamecenter.height), gamecenter, string.Empty))
            {
                LoadLeaderBoard();
            }
        }

        if (showHelpWindow)
        {
            // Window id 1. The lambda ignores the id and calls OnHelpWindow, which covers the
            // whole screen.
            windowRect = GUI.Window(1, windowRect, id => OnHelpWindow(), string.Empty);
        }

        if (showCoinWindow == true)
        {
            // A 150 by 70 window, centred horizontally at the bottom, titled with the stored
            // SensitivityOffset float (1 when first read) and styled by the skin's
            // CoinWindow_iPhone style; its body is onCoinWindow, empty unless overridden.
            GUI.Window(2, new Rect((Screen.width - 150) / 2, Screen.height - 70, 150, 70), id => onCoinWindow(), "SensitivityOffset " + GetPreference("SensitivityOffset", "Float").ToString(), "CoinWindow_iPhone");
        }
    }

    /// <summary>
    /// Places buttons at fixed pixel offsets rather than the bucket values; a screen exactly 960
    /// wide gets the iPhone2x background, and any other width gets the iPad one.
    /// </summary>
    public virtual void DrawIPadGUI()
    {
        if (Screen.width == 960)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background_iPhone2x);
        }
        else
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background_iPad);
        }
        if (btnMusic_iPad != null)
        {
            if (GUI.Button(new Rect((Screen.width - btnMusic_iPad.width) - 230, Screen.height - btnMusic_iPad.height - 16 - addHeight, btnMusic_iPad.width, btnMusic_iPad.height), btnMusic_iPad, string.Empty))
            {
                StartSoundOptionsScene();
            }
        }

        if (pageIcon_iPad != null)
        {
            GUI.DrawTexture(new Rect((Screen.width - pageIcon_iPad.width) - 30, 40, pageIcon_iPad.width, pageIcon_iPad.height), pageIcon_iPad);
        }

        if (settings_iPad != null)
        {
            if (GUI.Button(new Rect((Screen.width - settings_iPad.width) - 130, Screen.height - settings_iPad.height - 16 - addHeight, settings_iPad.width, settings_iPad.height), settings_iPad, string.Empty))
            {
                StartOptionsScene();
            }
        }

        if (help_iPad != null)
        {
            if (GUI.Button(new Rect((Screen.width - help_iPad.width) - 30, Screen.height - help_iPad.height - 16 - addHeight, help_iPad.width, help_iPad.height), help_iPad, string.Empty))
            {
                StartHelpScene();
            }
        }

        if (gamecenter_iPad != null)
        {
            // The button is drawn at 1.5 times its texture size.
            if (GUI.Button(new Rect(60, Screen.height - gamecenter_iPad.height - 12 - addHeight, gamecenter_iPad.width * 1.5F, gamecenter_iPad.height * 1.5F), gamecenter_iPad, string.Empty))
            {
                LoadLeaderBoard();
            }
        }

        if (showHelpWindow)
        {
            // OnIPadHelpWindow takes the window id, so it is passed directly as the window
            // function.
            windowRect = GUI.Window(1, windowRect, OnIPadHelpWindow, string.Empty);
        }

        if (showCoinWindow == true)
        {
            GUI.Window(2, new Rect((Screen.width - 150) / 2, Screen.height - 70, 150, 70), id => onCoinWindow_iPhone(), "SensitivityOffset " + GetPreference("SensitivityOffset", "Float").ToString(), "CoinWindow_iPhone");
        }
    }


    /// <summary>
    /// Empty here; the gamecenter buttons in all three draw methods call it, so an override
    /// supplies the action.
    /// </summary>
    public virtual void LoadLeaderBoard()
    {

    }

    public virtual void onCoinWindow_iPad()
    {

    }

    public virtual void SetMultiPlayerOff()
    {
        // Stores 0 under MultiPlayer; ShowLoader calls this before each scene load.
        SetPreference("MultiPlayer", 0);
    }

    public virtual void OnHelpWindow()
    {

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpWindow);

        // The back button sits near the bottom-left, lifted by incrementHeight as well. Clearing
        // showHelpWindow stops the draw methods from opening the window on the next GUI pass.
        if (GUI.Button(new Rect(10, Screen.height - back.height - 7 - addHeight - incrementHeight, back.width, back.height), back, string.Empty))
        {
            PlayButtonClickClip();
            showHelpWindow = false;
        }
    }

    public virtual void OnIPadHelpWindow(int id)
    {

        if (Screen.width == 960)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpWindow_iPhone2x);
        }
        else
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpWindow_iPad);
        }
        if (GUI.Button(new Rect(20, Screen.height - back_iPad.height - 18 - addHeight, back_iPad.width, back_iPad.height), back_iPad, string.Empty))
        {
            PlayButtonClickClip();
            showHelpWindow = false;
        }
    }

    public virtual void OnIPhoneHelpWindow(int id)
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpWindow_iPhone);

        if (GUI.Button(new Rect(10, Screen.height - back_iPhone.height - 7 - addHeight, back_iPhone.width, back_iPhone.height), back_iPhone, string.Empty))
        {
            PlayButtonClickClip();
            showHelpWindow = false;
        }
    }

    /// <summary>
    /// Like DrawIPadGUI, this uses fixed offsets and ignores addX and factor, though addHeight
    /// still lifts the row.
    /// </summary>
    public virtual void DrawIPhoneGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background_iPhone);
        
        if (btnMusic_iPhone != null)
        {
            if (GUI.Button(new Rect((Screen.width - btnMusic_iPhone.width) - 130, Screen.height - btnMusic_iPhone.height - 0 - addHeight, btnMusic_iPhone.width, btnMusic_iPhone.height), btnMusic_iPhone, string.Empty))
            {
                StartSoundOptionsScene();
            }
        }

        if (pageIcon_iPhone != null)
        {
            GUI.DrawTexture(new Rect((Screen.width - pageIcon_iPhone.width) - 20, 20, pageIcon_iPhone.width, pageIcon_iPhone.height), pageIcon_iPhone);
        }

        if (settings_iPhone != null)
        {
            if (GUI.Button(new Rect((Screen.width - settings_iPhone.width) - 75, Screen.height - settings_iPhone.height - 0 - addHeight, settings_iPhone.width, settings_iPhone.height), settings_iPhone, string.Empty))
            {
                StartOptionsScene();
            }
        }

        if (gamecenter_iPhone != null)
        {
            if (GUI.Button(new Rect(gamecenter_iPhone.width, Screen.height - gamecenter_iPhone.height - 6 - addHeight, gamecenter_iPhone.width, gamecenter_iPhone.height), gamecenter_iPhone, string.Empty))
            {
                LoadLeaderBoard();
            }
        }
        

        if (help_iPhone != null)
        {
            if (GUI.Button(new Rect((Screen.width - help_iPhone.width) - 20, Screen.height - help_iPhone.height - 0 - addHeight, help_iPhone.width, help_iPhone.height), help_iPhone, string.Empty))
            {
                StartHelpScene();
            }
        }

        if (showHelpWindow)
        {
            windowRect = GUI.Window(1, windowRect, OnIPhoneHelpWindow, string.Empty);
        }

        if (showCoinWindow == true)
        {
            GUI.Window(2, new Rect((Screen.width - 150) / 2, Screen.height - 70, 150, 70), id => onCoinWindow_iPhone(), "SensitivityOffset " + GetPreference("SensitivityOffset", "Float").ToString(), "CoinWindow_iPhone");
        }
    }

    public virtual void onCoinWindow()
    {

    }

    public virtual void onCoinWindow_iPhone()
    {

    }


    public virtual void StartOptionsScene()
    {
        PlayButtonClickClip();
        ShowLoader();
        // Application.LoadLevel loads by scene name, so the name must match a scene in the build.
        Application.LoadLevel("ControlOptionsScene");
    }

    public virtual void StartSoundOptionsScene()
    {
        PlayButtonClickClip();
        ShowLoader();
        Application.LoadLevel("SoundOptionsScene");
    }

    public virtual void StartHelpScene()
    {
        PlayButtonClickClip();
        // Help does not change scene; the flag makes the draw method open window 1 on the next GUI
        // pass.
        showHelpWindow = true;
    }

    public virtual void ShowLoader()
    {
        SetMultiPlayerOff();
        // Requires a LoadingScript component on the main camera.
        var loading = (LoadingScript)Camera.main.GetComponent("LoadingScript");
        loading.ShowLoader();
    }

    public virtual int GetPreference(string key)
    {
        // Missing int keys default to 1, so on first use the click sound is on until Effect is set
        // to 0.
        if (!PlayerPrefs.HasKey(key))
            SetPreference(key, 1);

        return PlayerPrefs.GetInt(key);
    }

    /// <summary>
    /// The second argument only selects this float overload; its value is never read.
    /// </summary>
    public virtual float GetPreference(string key, string Float)
    {
        if (!PlayerPrefs.HasKey(key))
            SetPreference(key, 1f);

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


    public virtual void PlayButtonClickClip()
    {
        // An Effect value of 0 mutes the click; any other value plays it at full volume.
        if (GetPreference("Effect") == 0) return;

        buttonClickAudioSource.clip = buttonClickAudioClip;

        buttonClickAudioSource.volume = 1.0F;

        buttonClickAudioSource.Play();
    }

    public virtual void InitializeTextures()
    {
        // Widths under 800 give 480, widths from 800 to 1023 give 800, and 1024 or more gives
        // 1024. For example, a 960-wide screen loads "800/800_help".
        var device = 480;

        if (Screen.width < 800) device = 480;
        else if (Screen.width >= 800 && Screen.width < 1024) device = 800;
        else if (Screen.width >= 1024) device = 1024;

        DevicePrefix = device + "/" + device + "_";

        // A missing asset leaves its field null; DrawGUI then skips the music, settings or help
        // button it belongs to.
        help = (Texture2D)Resources.Load(DevicePrefix + "help");

        back = (Texture2D)Resources.Load(DevicePrefix + "back");

        btnMusic = (Texture2D)Resources.Load(DevicePrefix + "music");

        settings = (Texture2D)Resources.Load(DevicePrefix + "settings");

        background = (Texture2D)Resources.Load(DevicePrefix + "background");

        helpWindow = (Texture2D)Resources.Load(DevicePrefix + "helpwindow");

        // Wider buckets get more bottom lift, a larger right-edge shift of the button row and a
        // higher help back button.
        if (device == 480)
        {
            addHeight = 32;
            addX = 0;
            factor = 12;
            incrementHeight = 5;
             
        }
        else if (device == 800)
        {
            addHeight = 50;
            addX = 100;
            factor = 18;
            incrementHeight = 10;
            
        }
        else if (device == 1024)
        {
            addHeight = 50;
            addX = 130;
            factor = 25;
            incrementHeight = 20;
        }
    }

    /// <summary>
    /// Empty, and nothing shown here calls it.
    /// </summary>
    public virtual void Main()
    {
    }
}
