/*
 * Runs a track-picker screen with Unity's immediate-mode GUI. The player pages through a gallery
 * of track images, and each image fades in after a change. Picking an unlocked track saves its
 * index in PlayerPrefs and loads the background scene. Picking a locked track checks a coin
 * balance, also kept in PlayerPrefs, and opens either a purchase popup or an out-of-coins popup.
 * Start must run InitializeTextures before the first OnGUI pass, because drawing reads the
 * textures, layout offsets and gallery entries that InitializeTextures fills in from the screen
 * width.
 */
using UnityEngine;

[System.Serializable]
public class TrackOptionScript1 : MonoBehaviour
{
	
	public Texture2D back_iPhone;
	public Texture2D back_iPad;
	public BaseGUIScript baseGUIScript;
	/// <summary>
	/// Vertical offset, in pixels, taken from the bottom-placed controls; InitializeTextures sets
	/// it per screen-width bucket.
	/// </summary>
	private float addHeight;
	
	public Texture2D[] gallery_iPhone;
	public Texture2D[] gallery_iPhoneUnlock;
	public Texture2D[] gallery_iPadUnlock;
	public Texture2D[] gallery_iPad;
		
	public Texture2D Track_iPad;
	public Texture2D Track_iPhone;
	
	/// <summary>
	/// Index into gallery of the track on show; it wraps at both ends and doubles as the track
	/// number minus one in the lock preference keys.
	/// </summary>
	public int selectedIndex;
	/// <summary>
	/// Starts true and is cleared half a second after UpdateGallery runs, through Invoke of
	/// SetLoading.
	/// </summary>
	public bool isLoading = true;
	
	public Texture2D previous_iPad;
	public Texture2D previous_iPhone;
	
	public Texture2D next_iPad;
	public Texture2D next_iPhone;
	
	/// <summary>
	/// Fade level of the selected track image, from 0 to 1; the arrow handlers reset it to 0 and
	/// Update raises it.
	/// </summary>
	private float alpha;
	
	public Texture2D bg_iPad ;
	public Texture2D bg_iPhone ;
	
	/// <summary>
	/// Holds the rectangle last returned by GUI.Window; it is reassigned on each pass that draws a
	/// popup.
	/// </summary>
	Rect windowRect = new Rect(0,0, Screen.width, Screen.height);
	public bool isBuyTrackClicked = false;
	
	public Texture2D popupTexture_iPhone;
	public Texture2D popupTexture_iPad;
	
	/// <summary>
	/// Divisor and multiplier used to scale layout per bucket; it stays 1 until InitializeTextures
	/// sets it.
	/// </summary>
	float sizeFactor = 1;
	
	string font_iPad = "PopUp_Ipad";
	string font_iPhone = "PopUp_Iphone";
	string font_heading;
	
	
	Texture2D bg;
	
	public Texture2D Previous;
	public Texture2D Next;
	public Texture2D btnOk_iPad,btnBuyNow_iPad, btnCancel_iPad;
	public Texture2D btnOk_iPhone,btnBuyNow_iPhone, btnCancel_iPhone;
	public GUISkin Skin;
	public bool isBuySuccessful = false;
	public bool isOutOfCoin = false;
	public Texture2D selectedTexture;
	
	public Color colPreviousGUIColor;
	
	public 	int RightArrowX = 0;
	public  int LeftArrowX = 0;
	
	public Texture2D btnback;
	
	/// <summary>
	/// Resources folder for the current width bucket, such as "800/"; it is set in
	/// InitializeTextures and reused by DrawGUI.
	/// </summary>
	public string DevicePrefix;
	
	public Texture2D Track;
	public Texture2D[] gallery;
	public Texture2D[] gallery_Unlock;
		
	private float addX;
	private float btnX;
	
	private float mapPositionHeight;
	private float mapPositionWidth;
	
	public Texture2D btnBuyNow;
	public Texture2D btnBuy;

	
	Texture2D btnOk;
	Texture2D btnCancel;
	Texture2D popupTexture ;
	private float popupTextureTopPos;
	private float popupTextureLeftpos ;
	
	public bool showBackButton = true;
	private float buttonAlignment;
	/// <summary>
	/// Divisor used to center the selected texture; InitializeTextures sets it to 2.
	/// </summary>
	private float factor;
	
	/// <summary>
	/// Coin prices indexed by selectedIndex minus one, so track slots 1, 2 and 3 map to entries 0,
	/// 1 and 2.
	/// </summary>
	public int[] amount;
	public int incrementHeight = 1;
	
	/// <summary>
	/// Order matters here: the prices and textures must exist before gallery[0] is read. The saved
	/// "SelectedTrack" index, which reads as 0 when unset, is restored last.
	/// </summary>
	public virtual void Start() 
	{  
		baseGUIScript = (BaseGUIScript)Camera.main.GetComponent("BaseGUIScript");
		
        selectedIndex=0;
		InitializeTrackUnlockPrice();
		InitializeTextures();
		selectedTexture = gallery[0];
        selectedIndex = GetPreference("SelectedTrack");
	}

   
	
	/// <summary>
	/// Invoked with a delay by UpdateGallery; its only effect is clearing isLoading.
	/// </summary>
	public virtual void SetLoading()
	{
		Debug.Log("Loading called");
		isLoading = false;
	}
  	
		
	/// <summary>
	/// Replaces each gallery slot whose lock preference is 2 (bought) with its unlocked texture
	/// from gallery_Unlock, whose index is one lower than the slot.
	/// </summary>
	public virtual void UpdateGallery()
	{
		Invoke("SetLoading",0.5f);
		print ("m in");
		for(int i=0;i<gallery.Length;i++)
			if(GetPreference("isTrack"+(i+1)+"Locked")==2)
				gallery[i] = gallery_Unlock[i-1];
		
	}
	
	/// <summary>
	/// Runs before OnGUI each frame, so the popup callbacks' HideButtons call later in the same
	/// frame overrides the flags set here.
	/// </summary>
	public virtual void Update() 
	{  
		// Rises by 0.1 per frame, so a full fade from 0 takes about ten frames and may overshoot 1
		// slightly.
		if(alpha < 1) 
        	alpha += 0.1f;
		
	   // Turns the shared menu buttons back on every frame; they stay visible only while no popup
	   // calls HideButtons.
	   baseGUIScript.showSettingButton = true;
	   baseGUIScript.showMusicButton = true;
	   baseGUIScript.showHelpButton = true;	
		showBackButton = true;
	 
		if(Input.GetKeyDown(KeyCode.Escape))
		ShowCarScene();
		
	}
	
	/// <summary>
	/// Allocates three prices, one for each purchasable track after the first.
	/// </summary>
	public virtual void InitializeTrackUnlockPrice()
	{
		amount = new int[3];
		
		amount[0] = 6000;
		amount[1] = 12000;
		amount[2] = 20000;
			
	}
	
	/// <summary>
	/// Applies the skin before drawing, because every control drawn by DrawGUI uses it.
	/// </summary>
	public virtual void OnGUI() 
	{  
		Debug.Log("track screen" + GetPreference("Control"));
		GUI.skin = Skin;
		DrawGUI();	
	}
	
	
    /// <summary>
    /// Main layout, used by OnGUI. A popup, if open, replaces the arrows and track controls;
    /// otherwise the arrows, an invisible hit area over the background, the fading track image and
    /// a buy or select button are drawn.
    /// </summary>
    public virtual void DrawGUI()
    {
		bool check = true;
		float addExtraRect = 0;
		
		// Extra horizontal shift for screens wider than 1024; for example, at width 1280 it adds
		// 25 × 7.5 = 187.5 pixels to the buy button's x.
		if(Screen.width > 1024)
			addExtraRect = 25;
		
       Texture2D btnBuy; 
		if(btnback!=null)
		{
			if(showBackButton && GUI.Button(new Rect(10, Screen.height- btnback.height-addHeight -buttonAlignment+factor-incrementHeight, btnback.width, btnback.height), btnback, string.Empty))
			ShowCarScene();
		}
	   
	   // Both popups share window id 1 and are exclusive through else-if, so the purchase popup
	   // wins if both flags are set.
	   if(isBuyTrackClicked == check)
		{
			windowRect = GUI.Window(1, new Rect(popupTextureLeftpos, popupTextureTopPos, Screen.width + popupTexture.width,Screen.height * sizeFactor/ 2), id => BuyTrack(), popupTexture,string.Empty);
		}
		else if(isOutOfCoin == check)
		{
			windowRect = GUI.Window(1, new Rect(popupTextureLeftpos, popupTextureTopPos, Screen.width + popupTexture.width,Screen.height * sizeFactor/ 2), id => OutOfCoin(), popupTexture,string.Empty);
		}
		else
		{
	   		// Arrows sit at the per-bucket x positions and are centered vertically against twice
	   		// their own height.
	   		if(GUI.Button(new Rect(LeftArrowX, (Screen.height- Previous.height*2)/2, Previous.width, Previous.height), Previous, string.Empty))
				ShowPreviousImage();
		
			if(GUI.Button(new Rect(RightArrowX, (Screen.height- Next.height*2)/2, Next.width, Next.height), Next, string.Empty))
				ShowNextImage();
			
			// An empty-styled button over the background area makes a click on the track image act
			// like the select button.
			if(GUI.Button(new Rect((Screen.width - bg.width)/2/sizeFactor - 10, (Screen.height- bg.height-addHeight)/sizeFactor-10, bg.width/sizeFactor + 10, bg.height/sizeFactor + 10),string.Empty,string.Empty))
				SelectTrack();
			
			 selectedTexture = gallery[selectedIndex]; 
			
			
			// Color change          		
	        colPreviousGUIColor = GUI.color;
	        // The fade alpha stays on GUI.color for the rest of this pass, so the buttons drawn
	        // after the track image fade with it. The image itself is centered by dividing the
	        // free space by factor: at width 1024 a 600-wide texture starts at x = 212.
	        GUI.color = new Color(colPreviousGUIColor.r, colPreviousGUIColor.g, colPreviousGUIColor.b, alpha);
			// Drawing The Texture
	        GUI.DrawTexture(new Rect((Screen.width - selectedTexture.width)/ (factor), (Screen.height- selectedTexture.height-addHeight+ addX/3)/(factor),selectedTexture.width,selectedTexture.height),selectedTexture);
			// Only a stored value of 1 counts as locked; an unset key reads as 0 and, like 2
			// (bought), takes the select-button path.
			if(GetPreference("isTrack" + (selectedIndex+1) + "Locked")==1)
			{
				if(Screen.width == 800)
				{
					// At exactly 800 wide, the buy texture is loaded from Resources on each GUI
					// pass instead of using btnBuyNow.
					btnBuy = (Texture2D)Resources.Load(DevicePrefix+Screen.width + "_" + "buy");
					
				}
				else
				{
					btnBuy = btnBuyNow;
				}
	
					// Example x at width 1024: 150 + 130 × 1.5 + 0 = 345; at width 1280: 150 + 130
					// × 1.2 + 187.5 = 493.5.
					if(GUI.Button(new Rect( 150 + (addX * sizeFactor) + (addExtraRect * 7.5f), Screen.height- btnBuy.height-incrementHeight- 0 -addHeight -buttonAlignment, btnBuy.width, btnBuy.height), btnBuy, string.Empty))
					SelectTrack();
			}
			else
			{
				if(GUI.Button(new Rect(150 + btnX-buttonAlignment + (addExtraRect * 7), Screen.height -Track.height-addHeight - buttonAlignment-incrementHeight, Track.width, Track.height), Track, string.Empty))
					SelectTrack();
			}
			

   		 }
    }
    
	
	/// <summary>
	/// Picks a width bucket, loads every texture from that bucket's Resources folder, sets the
	/// layout numbers and finally applies bought-track unlocks.
	/// </summary>
	public virtual void InitializeTextures()
	{
		string temp = string.Empty;
		int deviceValue = 480;
		
		// The buckets are under 800 → 480, 800 to 1023 → 800, and 1024 and up → 1024; for example,
		// width 900 loads paths like "800/800_back".
		if(Screen.width < 800)
			deviceValue = 480;
		else if(Screen.width >= 800 && Screen.width < 1024)
		 	deviceValue = 800;
		else if(Screen.width >= 1024 )
			deviceValue = 1024;
		
		DevicePrefix = deviceValue + "/";
		temp = deviceValue + "_";
		btnback = (Texture2D)Resources.Load(DevicePrefix + temp + "back");
		Next = (Texture2D)Resources.Load(DevicePrefix + temp + "nextbutton");
        Previous = (Texture2D) Resources.Load(DevicePrefix + temp + "previousbutton") ;
		Track = (Texture2D) Resources.Load(DevicePrefix + temp + "select_track") ;
		btnBuyNow = (Texture2D) Resources.Load(DevicePrefix + temp + "buy_now") ;
		bg = (Texture2D) Resources.Load(DevicePrefix + temp + "background") ;
        btnOk = (Texture2D) Resources.Load(DevicePrefix + temp + "okay") ;
		btnCancel = (Texture2D) Resources.Load(DevicePrefix + temp + "cancle") ;
		popupTexture = (Texture2D) Resources.Load(DevicePrefix + temp + "popup") ;
		gallery[0] = (Texture2D) Resources.Load( DevicePrefix + "Track/" +  "track1");
		
		// Slot 0 always gets the unlocked track1 texture; slots 1 to 3 get locked images, and
		// gallery_Unlock 0 to 2 hold the matching unlocked ones. The inspector arrays need at
		// least four and three entries.
		for(int i=1; i<=3; i++)
		{
			gallery[i] = (Texture2D) Resources.Load( DevicePrefix + "Track/" +  "track"+(i+1) + "_locked");
			gallery_Unlock[i -1] = (Texture2D) Resources.Load( DevicePrefix + "Track/" +  "track"+(i+1));
		}
      	factor = 2;
		
		// Per-bucket layout values; in the 480 bucket, addX and btnX are not assigned and stay at
		// their default of 0.
		if(deviceValue == 480) 
		{
			addHeight  = 34;
			sizeFactor = 1.35f;
			mapPositionWidth = 15;
			popupTextureTopPos  = 65;
			popupTextureLeftpos = 65;
			font_heading = "PopUp_Iphone";
			buttonAlignment = 7;
			incrementHeight = 8;
			LeftArrowX =45;
			RightArrowX = 400;
        }
        else if(deviceValue== 800)
		{
				font_heading = "PopUp_800px";
				addHeight  = 52;
				sizeFactor = 1.4f;
				addX = 65;
				btnX = 80; 
				mapPositionWidth = 45;
				mapPositionHeight = 200;
				popupTextureTopPos  = 95;
				popupTextureLeftpos = 110;
				buttonAlignment = 7;
				incrementHeight = 12;
		  		LeftArrowX = 88;
				RightArrowX = 650;
		}
        else if(deviceValue == 960 || Screen.width == 1024)
		{
				font_heading = "PopUp_Ipad";
				
				sizeFactor = 1.5f;
				addHeight  = 66;
				addX = 130;
				btnX = 130; 
				mapPositionWidth = 130;
				mapPositionHeight = 150;
				popupTextureTopPos  = 115;
				popupTextureLeftpos = 160;
				buttonAlignment = -2;
				incrementHeight = 12;
		  		LeftArrowX = 122;
				RightArrowX = 835;
		}
		else if(Screen.width > 1024)
		{
				font_heading = "PopUp_Ipad";
				sizeFactor = 1.2f;
				addHeight  = 66;
				addX = 130;
				btnX = 130; 
				mapPositionWidth = 130;
				mapPositionHeight = 150;
				popupTextureTopPos  = 165;
				popupTextureLeftpos = 305;
				buttonAlignment = -2;
				incrementHeight = 18;
		  		LeftArrowX = 162;
				RightArrowX = 1060;
		}
		
		
		// Must follow the gallery loading above, or its unlocked swaps would be overwritten by the
		// locked images.
		UpdateGallery();

	}
	
	
	/// <summary>
	/// Alternative layout that centers the popup on its own texture size and uses the serialized
	/// iPhone textures instead of the loaded ones.
	/// </summary>
	public virtual void DrawIPhoneGUI()
    {
		bool check = true;
		
		if(isBuyTrackClicked == check)
		{
			windowRect = GUI.Window(1, new Rect((Screen.width - popupTexture.width)/2,(Screen.height - popupTexture.height)/2, popupTexture.width,popupTexture.height), id => BuyTrack(), popupTexture,string.Empty);
		}
		else if(isOutOfCoin == check)
		{
			windowRect = GUI.Window(1, new Rect((Screen.width - popupTexture.width)/2,(Screen.height - popupTexture.height)/2, popupTexture.width,popupTexture.height), id => OutOfCoin(), popupTexture,string.Empty);
		}
		else
		{
			if(GUI.Button(new Rect(10, Screen.height- back_iPhone.height-7-addHeight, back_iPhone.width, back_iPhone.height), back_iPhone, string.Empty))
   				ShowCarScene();
			
	   		if(GUI.Button(new Rect(LeftArrowX, (Screen.height- previous_iPhone.height)/2, previous_iPhone.width, previous_iPhone.height), previous_iPhone, string.Empty))
				ShowPreviousImage();
		
			if(GUI.Button(new Rect(RightArrowX, (Screen.height- next_iPhone.height)/2, next_iPhone.width, next_iPhone.height), next_iPhone, string.Empty))
				ShowNextImage();
			
			 GUI.DrawTexture(new Rect((Screen.width - bg_iPhone.width)/2, (Screen.height- bg_iPhone.height-addHeight)/2,bg_iPhone.width,bg_iPhone.height),bg_iPhone);
			
			if(GUI.Button(new Rect((Screen.width - bg_iPhone.width)/2, (Screen.height- bg_iPhone.height-addHeight)/2, bg_iPhone.width, bg_iPhone.height),string.Empty,string.Empty))
				SelectTrack();
			
			 selectedTexture = gallery[selectedIndex]; 
			
			
			// Color change
			
			colPreviousGUIColor = GUI.color;
	        GUI.color = new Color(colPreviousGUIColor.r, colPreviousGUIColor.g, colPreviousGUIColor.b, alpha);
			// Drawing The Texture
	        GUI.DrawTexture(new Rect((Screen.width - selectedTexture.width)/2, (Screen.height- selectedTexture.height-addHeight)/2,selectedTexture.width,selectedTexture.height),selectedTexture);
			if(GetPreference("isTrack" + (selectedIndex+1) + "Locked")==1)
			{
				if(GUI.Button(new Rect((Screen.width - btnBuyNow.width)/2, ((Screen.height- bg_iPhone.height-addHeight)/2) + bg_iPhone.height +10, btnBuyNow.width, btnBuyNow.height), btnBuyNow, string.Empty))
					SelectTrack();
			}
			else
			{
				if(GUI.Button(new Rect((Screen.width - Track.width)/2, ((Screen.height- bg_iPhone.height-addHeight)/2) + bg_iPhone.height +10, Track.width, Track.height), Track, string.Empty))
					SelectTrack();
			}
			

   		 }
    }
	
	/// <summary>
	/// Alternative layout like DrawIPhoneGUI, but it scales the background and track images down by
	/// sizeFactor and places the buttons near the bottom edge.
	/// </summary>
	public virtual void DrawIPadGUI()
    {
		bool check = true;
		
		
		if(isBuyTrackClicked == check)
		{
			windowRect = GUI.Window(1, new Rect((Screen.width - popupTexture.width)/2,(Screen.height - popupTexture.height)/2, popupTexture.width,popupTexture.height), id => BuyTrack(), popupTexture,string.Empty);
		}
		else if(isOutOfCoin == check)
		{
			windowRect = GUI.Window(1, new Rect((Screen.width - popupTexture.width)/2,(Screen.height - popupTexture.height)/2, popupTexture.width,popupTexture.height), id => OutOfCoin(), popupTexture,string.Empty);
		}
		else
		{
			if(GUI.Button(new Rect(20, Screen.height- back_iPad.height-18-addHeight, back_iPad.width, back_iPad.height), back_iPad, string.Empty))
   				ShowCarScene();
			
	   		if(GUI.Button(new Rect(LeftArrowX, (Screen.height- previous_iPad.height-addHeight)/2, previous_iPad.width, previous_iPad.height), previous_iPad, string.Empty))
				ShowPreviousImage();
		
			if(GUI.Button(new Rect(RightArrowX, (Screen.height- next_iPad.height-addHeight)/2, next_iPad.width, next_iPad.height), next_iPad, string.Empty))
				ShowNextImage();
			
			 GUI.DrawTexture(new Rect((Screen.width - bg.width/sizeFactor)/2, (Screen.height- bg.height/sizeFactor-addHeight)/2,bg.width/sizeFactor, bg.height/sizeFactor),bg);
			
			if(GUI.Button(new Rect((Screen.width - bg_iPad.width/sizeFactor)/2, (Screen.height- bg_iPad.height/sizeFactor-addHeight)/2, bg_iPad.width/sizeFactor, bg_iPad.height/sizeFactor),string.Empty,string.Empty))
				SelectTrack();
			
			 selectedTexture = gallery[selectedIndex]; 
			
			
			// Color change
			
			colPreviousGUIColor = GUI.color;
	        GUI.color = new Color(colPreviousGUIColor.r, colPreviousGUIColor.g, colPreviousGUIColor.b, alpha);
			// Drawing The Texture
	        GUI.DrawTexture(new Rect((Screen.width - (selectedTexture.width/sizeFactor))/2, (Screen.height- selectedTexture.height/sizeFactor-addHeight)/2,selectedTexture.width/sizeFactor,selectedTexture.height/sizeFactor),selectedTexture);
			if(GetPreference("isTrack" + (selectedIndex+1) + "Locked")==1)
			{
				if(GUI.Button(new Rect((Screen.width - btnBuyNow.width)/2, Screen.height- btnBuyNow.height-14-addHeight, btnBuyNow.width, btnBuyNow.height), btnBuyNow, string.Empty))
					SelectTrack();
			}
			else
			{
				if(GUI.Button(new Rect((Screen.width - Track.width)/2, Screen.height- back_iPad.height-18-addHeight, Track.width, Track.height), Track, string.Empty))
					SelectTrack();
			}
			

   		 }
    }
    
	public virtual void empty(){}
	  	
    
	
	/// <summary>
	/// Plays the click sound, then either opens a popup for a locked track or saves the choice and
	/// changes scene.
	/// </summary>
	public virtual void SelectTrack()
    {
     
		baseGUIScript.PlayButtonClickClip();
				
		if(GetPreference("isTrack" + (selectedIndex+1) + "Locked")==1)
		{
			print ("isTrack" + (selectedIndex+1) + "Locked");	
			print (GetPreference("isTrack" + (selectedIndex+1) + "Locked"));	
				// The balance minus the price decides which popup opens; for example, 10000 coins
				// against 12000 opens the out-of-coins popup.
				if((GetVartualCurrencyAmount() - amount[selectedIndex-1])  < 0)
					isOutOfCoin = true;
				else
					isBuyTrackClicked = true;
		}
		else
		{
			SaveInfoAndGotoNextScene();
		}
    }
	
	/// <summary>
	/// Popup body drawn inside GUI.Window; "buy" moves to the purchase scene, and either button
	/// clears isOutOfCoin so the popup closes.
	/// </summary>
	public virtual void OutOfCoin()
	{
		HideButtons();
		
		if(Screen.width == 800)
			GUI.Label(new Rect(40, 0, popupTexture.width, popupTexture.height), "You do not have enough coins.\nDo you want to buy coins?", font_heading);
		else
			GUI.Label(new Rect(0, 0, popupTexture.width, popupTexture.height), "You do not have enough coins.\nDo you want to buy coins?", font_heading);
		
        // Two buttons of btnOk width with a 20-pixel gap are centered: for a 400-wide popup and
        // 150-wide buttons, x values are 40 and 210.
        if(GUI.Button(new Rect((popupTexture.width - (2*btnOk.width) - 20)/2 , popupTexture.height - 40- btnOk.height, btnBuyNow.width, btnBuyNow.height), btnBuyNow, string.Empty))
        {
        	isOutOfCoin = false;
			Application.LoadLevel("PurchaseScene");
		}
		if(GUI.Button(new Rect(((popupTexture.width - (2*btnOk.width) - 20)/2) + btnOk.width + 20, popupTexture.height - 40- btnCancel.height, btnCancel.width, btnCancel.height), btnCancel, string.Empty))
			isOutOfCoin = false;
	}
	
	/// <summary>
	/// Hides the shared menu buttons and this screen's back button while a popup is open; Update
	/// turns them back on each frame.
	/// </summary>
	public virtual void HideButtons()
	{
		baseGUIScript.showSettingButton = false;
		baseGUIScript.showMusicButton = false;
		baseGUIScript.showHelpButton = false;
		showBackButton = false;
		
	}
	
	/// <summary>
	/// Popup body asking to confirm a purchase at amount[selectedIndex - 1]; for example, slot 2
	/// shows 12000.
	/// </summary>
	public virtual void BuyTrack()
	{
		HideButtons();
		if(Screen.width == 800)
			GUI.Label(new Rect(40, 0, popupTexture.width, popupTexture.height), "Do you want to buy this Track worth\n " + amount[selectedIndex - 1] + " coins? ", font_heading);
		else
			GUI.Label(new Rect(0, 0, popupTexture.width, popupTexture.height), "Do you want to buy this Track worth\n " + amount[selectedIndex -1] + " coins? ", font_heading);
		
        if(GUI.Button(new Rect((popupTexture.width - (2*btnOk.width) - 20)/2 , popupTexture.height - 40- btnOk.height, btnBuyNow.width, btnBuyNow.height), btnBuyNow, string.Empty))
        {
			// A failed deduction swaps this popup for the out-of-coins one rather than just
			// closing it.
			isBuySuccessful = DeductVartualCurrencyAmount(amount[selectedIndex - 1]);
			print(selectedIndex-1);
			if(isBuySuccessful)
				BuyTrackSuccessful();
			else
			{
 				isBuyTrackClicked = false;
				isOutOfCoin = true;
			}
        		
		}
		if(GUI.Button(new Rect(((popupTexture.width - (2*btnOk.width) - 20)/2) + btnOk.width + 20, popupTexture.height - 40- btnCancel.height, btnCancel.width, btnCancel.height), btnCancel, string.Empty))
        	isBuyTrackClicked = false;
	}
	
	
	 
	
	/// <summary>
	/// The parameter shadows the price array field. The balance is truncated to int, the price is
	/// subtracted, and nothing is stored when the result is negative: 20000 − 12000 stores 8000,
	/// while 10000 − 12000 returns false.
	/// </summary>
	public virtual bool DeductVartualCurrencyAmount(int amount)
	{
		print(" Current amount " + GetVartualCurrencyAmount().ToString());
		print("amount " + amount);
		amount = (int)(GetVartualCurrencyAmount() - amount);
		if(amount < 0)
    		return false;
		
		PlayerPrefs.SetFloat("VartualAmount", amount);	
		print(" after update " + GetVartualCurrencyAmount().ToString());
		
		return true;
	}
	
	/// <summary>
	/// Reading the balance creates the key with 0 when it is missing, so this call can write to
	/// PlayerPrefs.
	/// </summary>
	public virtual float GetVartualCurrencyAmount()
	{
		if(!PlayerPrefs.HasKey("VartualAmount"))
    		PlayerPrefs.SetFloat("VartualAmount", 0) ;	
		
		return PlayerPrefs.GetFloat("VartualAmount");
	}
		
	public virtual void ResetAmount()
	{
		PlayerPrefs.SetFloat("VartualAmount", 20000);	
	}
	
	/// <summary>
	/// Shows the unlocked image and stores 2 for the track; the player must press select again to
	/// continue.
	/// </summary>
	public virtual void BuyTrackSuccessful()
	{
		gallery[selectedIndex] = gallery_Unlock[selectedIndex -1];
		       
        SetPreference("isTrack" + (selectedIndex + 1) + "Locked", 2);
        isBuyTrackClicked = false;

	}
	
	
	/// <summary>
	/// Saves the index before showing the loader and loading the background scene.
	/// </summary>
	public virtual void SaveInfoAndGotoNextScene()
	{
		SetPreference("SelectedTrack", selectedIndex);
		
		
		ShowLoader();
 	    Application.LoadLevel("BackgroundOptionsScene");
	}
	
	/// <summary>
	/// Wraps below zero to the last slot: with four tracks, going back from 0 gives 3.
	/// </summary>
	public virtual void ShowPreviousImage()
	{
		baseGUIScript.PlayButtonClickClip();
		alpha = 0;
		
		selectedIndex --;
		
		if(selectedIndex < 0)
			selectedIndex = gallery.Length -1;
		
		
	}
	
	/// <summary>
	/// Wraps past the last slot to 0: with four tracks, going forward from 3 gives 0.
	/// </summary>
	public virtual void ShowNextImage()
	{
		baseGUIScript.PlayButtonClickClip();
		alpha = 0;
		selectedIndex++;
		
		if(selectedIndex > (gallery.Length - 1)) 
			selectedIndex =0;
		
	}
	
	public virtual void ShowCarScene()
	{
		baseGUIScript.PlayButtonClickClip();
	 	ShowLoader();
 	    Application.LoadLevel("CarOptionsScene");
	}
	
	/// <summary>
	/// Looks up the loader on the main camera on each call, right before a scene load.
	/// </summary>
	public virtual void ShowLoader()
	{
		LoadingScript loaderScript = (LoadingScript) Camera.main.GetComponent("LoadingScript");
		loaderScript.ShowLoader();
	}
	
	/// <summary>
	/// A missing key is first stored as 0, so reads of unknown tracks or selections also create
	/// their keys.
	/// </summary>
	public virtual int GetPreference(string key)
	{
	    if (!PlayerPrefs.HasKey(key))
	        SetPreference(key, 0);
		
	    return PlayerPrefs.GetInt(key);
	}

	public virtual void SetPreference(string key, int v)
	{
	    PlayerPrefs.SetInt(key,v);
	}
	
	public virtual void Main() {}

}
