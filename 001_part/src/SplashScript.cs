/*
 * Draws a main menu with immediate-mode GUI: buttons for a trial race, car options and purchases,
 * a button that opens Tapjoy offers, and the player's coin balance. Start resets shared constants,
 * loads screen-size-specific textures and layout numbers through InitializeTextures, and shows or
 * hides the Tapjoy display ad based on the "IsAdsRemoved" preference. OnGUI applies the skin and
 * calls DrawGUI on every GUI pass, placing controls from texture sizes and those layout numbers.
 * Scene switches play a click sound and show a loader from the main camera's LoadingScript before
 * loading the level, and settings and coins live in PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class SplashScript : MonoBehaviour
{
	
    public bool isLoadingStart;
    public GUISkin Skin;
    public Texture2D tournamentTexture_iPhone;
    public Texture2D tournamentTexture_iPad;
    public Texture2D trialRaceTexture_iPhone;
    public Texture2D trialRaceTexture_iPad;
    public Texture2D MultiPlayerTexture_iPad;
    public Texture2D InAppTexture_iPhone;
    public Texture2D InAppTexture_iPad;

    public Texture2D Coin_iPad;
    public Texture2D Coin_iPhone;
	
    private BaseGUIScript baseGUIScript;
    private float sizeFactor = 1;
    public float addHeight;
    public float btnWidth;
    public float btnHeight;
    public float columnWidth;
    public Texture2D popupTexture;

    public Texture2D pageIcon;
    public Texture2D CoinTexture;
    public Texture2D trialRaceTexture;
    public Texture2D tournamentTexture;
    public Texture2D InAppTexture;
    public Texture2D MultiPlayerTexture;
    public string DevicePrefix;
    public int addCoinX;
    public int addCoinY;
    public string coinFont;
    public int incrementHeight = 1;
    public int addX = 1;
    public int coinLabelAlignment;
    Rect windowRect = new Rect(0,0,Screen.width,Screen.height);
    public bool featureAppClick;
    public Texture2D moreCoins;
    public bool getTapPointsCalled;
    public int factor;
    public int temp;

    public virtual void Start()
    {
        Constants.ResetConstants();
        SetPreference("MultiPlayer", 0);
        baseGUIScript = (BaseGUIScript)Camera.main.GetComponent("BaseGUIScript");
        isLoadingStart = false;
			
        // Textures must be loaded before the first OnGUI, because DrawGUI reads the sizes of
        // tournamentTexture, CoinTexture and moreCoins without null checks.
        InitializeTextures();
        featureAppClick = false;
        getTapPointsCalled  = false;
        PlayerPrefs.SetInt("getTapPointsCalled",0);
        // The ad banner is centred assuming a 320-wide ad below 640 pixels and a 640-wide ad
        // otherwise; for a 480x320 screen this gives (80, 280). A width of exactly 640 matches
        // neither of the first two tests and uses the last branch.
        if(GetPreference("IsAdsRemoved")==0)
        {

            int xPoint=0;
            int yPoint=0;
            if(Screen.width <640)
            {
                xPoint = (Screen.width-320)/2;
                yPoint = Screen.height-40;

            }
            else if(Screen.width>640 && Screen.width <=1024)
            {
                xPoint = (Screen.width-640)/2;
                yPoint = Screen.height-65;
            }
            else
            {
                xPoint = (Screen.width-640)/2;
                yPoint = Screen.height-75;
            }
            TapjoyPlugin.MoveDisplayAd(xPoint,yPoint);
            TapjoyPlugin.RefreshDisplayAd (true);
            TapjoyPlugin.GetDisplayAd ();
            // Returning here keeps the hide branch below from running in the same Start.
            return;
        }			
        // Hides the ad and also moves it below the bottom edge of the screen.
        if(GetPreference("IsAdsRemoved") == 1)
        {
            TapjoyPlugin.RefreshDisplayAd (false);
            TapjoyPlugin.HideDisplayAd ();
            TapjoyPlugin.MoveDisplayAd(0,Screen.height+50); 

        }

    }

    public virtual void OnGUI()
    {
        GUI.skin = Skin;
        DrawGUI();			
    }

    public virtual void DrawGUI()
    {

        // Shifts the coin display 80 pixels right on screens wider than 1024; this local hides the
        // field of the same name.
        float temp =0;
        if(Screen.width >1024)
            temp =80;

        if (pageIcon != null)
            GUI.DrawTexture(new Rect(Screen.width - pageIcon.width-20, 20, pageIcon.width, pageIcon.height), pageIcon);

        btnWidth = tournamentTexture.width;
        btnHeight = tournamentTexture.height;
        // Three buttons and four equal gaps share the width. For a 1024-wide screen and 240-wide
        // buttons the gap is (1024-720)/4 = 76, so the buttons sit at x = 76, 392 and 708.
        columnWidth = (Screen.width - (btnWidth * 3)) / 4;

        int six = (int)columnWidth;

        // Button positions
        int sevenx = (int)((Screen.width - btnWidth) / 2);
        int eightx = (int)(Screen.width - btnWidth - columnWidth);
        // Buttons are centred vertically in the height left after the addHeight band at the
        // bottom.
        int eighty = (int)((Screen.height - btnHeight - addHeight) / 2);

        int tenx = (int)((Screen.width - (CoinTexture.width / sizeFactor)) / 2);
        // Puts the bottom of the scaled coin texture at the top of the addHeight band.
        int teny = (int)(Screen.height - (CoinTexture.height / sizeFactor) - addHeight);

        // The offers button sits at the left edge, raised by incrementHeight and factor so it
        // lines up with the coin display.
        if (GUI.Button(new Rect(20, teny - 10-incrementHeight-factor, moreCoins.width, moreCoins.height), moreCoins, ""))
        {
            TapjoyPlugin.ShowOffers ();
			

        }
			
        // Requests the Tapjoy points only once per instance, not on every GUI pass.
        if(!getTapPointsCalled)
        {
            TapjoyPlugin.GetTapPoints();
            getTapPointsCalled = true;
        }
			
        // Runs on every GUI pass while the stored "tapjoyCoins" value is above zero; this method
        // never changes that key.
        if (PlayerPrefs.GetInt("tapjoyCoins") > 0)
        {
            TapjoyPlugin.SpendTapPoints(PlayerPrefs.GetInt("tapjoyCoins"));
        }
			
			
        if (GUI.Button(new Rect(six, eighty, btnWidth, btnHeight), trialRaceTexture, ""))
        {
            ShowTrialGameScene();
        }
			
        if (GUI.Button(new Rect(sevenx, eighty, btnWidth, btnHeight), tournamentTexture, ""))
        {
            ShowCarOptionsScene();
        }
        if (GUI.Button(new Rect(eightx, eighty, btnWidth, btnHeight), InAppTexture, ""))
        {

            ShowPurchaseScene();
        }
			
        GUI.DrawTexture(new Rect(130 + addX + temp, teny - 10 - incrementHeight, CoinTexture.width / sizeFactor, CoinTexture.height / sizeFactor), CoinTexture);
        // Zero gets its own branch because the "{0:0,0}" format prints 0 as "00"; 1234 is printed
        // as "1,234 coins".
        if (GetVartualCurrencyAmount() == 0)
        {
            GUI.Label(new Rect(130 + addX - coinLabelAlignment + temp, teny - 13 - addCoinY - incrementHeight , CoinTexture.width, CoinTexture.height), "0 coins", coinFont);
        }
        else
			
        {
            GUI.Label(new Rect(130 + addX - coinLabelAlignment +temp , teny - 13 - addCoinY -incrementHeight , CoinTexture.width, CoinTexture.height), string.Format("{0:0,0}", GetVartualCurrencyAmount())+" coins", coinFont);
        }
    }

    public virtual void CreateConnectingPopUp()
    {
        // The label is placed at the origin and sized to popupTexture; it must be drawn during a
        // GUI pass, and the longer text is chosen when Constants.isConnectionSlow is set.
        if (Constants.isConnectionSlow)
            GUI.Label(new Rect(0, 0, popupTexture.width, popupTexture.height), "\nMatch Found\nConnecting with player(s), \nPlease wait...\n\nYou seem to be on a low-bandwidth \nconnection or behind a firewall.\nYour game may be out of synch with \nthe opponent(s).", "PopUp_Ipad");
        else
            GUI.Label(new Rect(0, 0, popupTexture.width, popupTexture.height), "Match Found\nConnecting with player(s), \nPlease wait...", "PopUp_Ipad");
    }

    public virtual float GetVartualCurrencyAmount()
    {
        // A missing key is written as 0 first, so the read below always finds a value.
        if(!PlayerPrefs.HasKey("VartualAmount"))
            PlayerPrefs.SetFloat("VartualAmount",0f);

        return PlayerPrefs.GetFloat("VartualAmount");
    }
	
    public virtual void ShowTrialGameScene ()
    {
        // These preferences are stored before GameScene loads, and the background audio on the
        // "AudioListener" object is muted first.
        SetPreference("ShowHelpScreen", 1);
        SetPreference("IsTrialRace", 1);
        SetPreference("Opponent", 0);
        ShowGameLoading();
        BackgroundAudioScript backgroundaudioscript = (BackgroundAudioScript)GameObject.Find("AudioListener").GetComponent("BackgroundAudioScript");
        backgroundaudioscript.SetVolume(0);
        Application.LoadLevel("GameScene");
    }
	
    public virtual void ShowCarOptionsScene ()
    {
        SetPreference("IsTrialRace", 0);
        ShowLoader();
        Application.LoadLevel ("CarOptionsScene");
    }
	
    public virtual void ShowBackgroundOptionsScene ()
    {
        SetPreference("IsTrialRace", 0);
        ShowLoader();
        Application.LoadLevel ("BackgroundOptionsScene");
    }
	
    public virtual void ShowPurchaseScene ()
    {
        ShowLoader();
        Application.LoadLevel ("PurchaseScene");
    }
	
    public virtual void ShowLoader()
    {
        baseGUIScript.PlayButtonClickClip();
        // isLoadingStart marks that a scene change has begun; ShowGameLoading does the same but
        // calls a different LoadingScript method.
        isLoadingStart = true;
        LoadingScript loadingScript = (LoadingScript)Camera.main.GetComponent("LoadingScript");
        loadingScript.ShowLoader();
    }
	
    public virtual void ShowGameLoading()
    {
        baseGUIScript.PlayButtonClickClip();
        isLoadingStart = true;
        LoadingScript loadingScript = (LoadingScript)Camera.main.GetComponent("LoadingScript");
        loadingScript.ShowGameLoading();
    }
	
    public virtual int GetPreference(string key)
    {
        // Reading an unset key stores 0, so after the first call HasKey is true for it.
        if (!PlayerPrefs.HasKey(key))
            SetPreference(key, 0);
        return PlayerPrefs.GetInt(key);
    }
	
    public virtual void SetPreference(string key, int v)
    {
        PlayerPrefs.SetInt(key, v);
    }
	
    public virtual void SetPreference(string key, float v)
    {
        PlayerPrefs.SetFloat(key, v);
    }

    public virtual void InitializeTextures()
    {
        // Widths below 800 map to 480, 800 to 1023 map to 800, and 1024 or more map to 1024; the
        // prefix then becomes e.g. "800/800_", giving paths like "800/800_trial".
        int screenSize = 480;
        if (Screen.width < 800)
            screenSize = 480;
        else if (Screen.width >= 800 && Screen.width < 1024)
            screenSize = 800;
        else if (Screen.width >= 1024)
            screenSize = 1024;
        DevicePrefix = screenSize + "/" + screenSize + "_";

        pageIcon = (Texture2D)Resources.Load(DevicePrefix + "main_page");
        CoinTexture = (Texture2D)Resources.Load(DevicePrefix + "cashbg");
        trialRaceTexture = (Texture2D)Resources.Load(DevicePrefix + "trial");
        tournamentTexture = (Texture2D)Resources.Load(DevicePrefix + "game");
        InAppTexture = (Texture2D)Resources.Load(DevicePrefix + "inapp");
        MultiPlayerTexture = (Texture2D)Resources.Load(DevicePrefix + "multi");
        moreCoins = (Texture2D)Resources.Load(DevicePrefix + "more_coins");
        if (screenSize == 480)
        {
            // sizeFactor scales only the coin texture; buttons are drawn at their texture's own
            // size.
            sizeFactor = 2;
            addHeight = 32;
            addCoinX = 0;
            addCoinY = 0;
            coinFont = "CoinWindow_iPhone";
            incrementHeight = 5;
            coinLabelAlignment = 70;
            factor=2;
            addX=15;
        }
        else if (screenSize == 800)
        {
            sizeFactor = 1.5f;
            addHeight = 50;
            addCoinX = 35;
            addCoinY = 60;
            incrementHeight = 10;
            addX=120;
            coinLabelAlignment=13;
            coinFont = "CoinWindow_800px";
            factor=10;
        }
        else if (Screen.width >= 960 && Screen.width <= 1024)
        {
            sizeFactor = 1;		
            addHeight = 70;
            addCoinX = 35;
            addCoinY = -10;
            incrementHeight = -5;
            addX=180;
            coinLabelAlignment=12;
            coinFont = "CoinWindow_iPad";
        }
        else
        {
            sizeFactor = 1;
            addHeight = 70;
            addCoinX = 35;
            addCoinY = -8;
            incrementHeight = 8;
            addX=180;
            coinLabelAlignment=12;
            coinFont = "CoinWindow_iPad";
        }
    }

    public virtual void Main()
    {
    }
}
