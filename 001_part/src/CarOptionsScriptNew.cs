/*
 * Runs a car selection screen in Unity's immediate-mode GUI. The player steps through cars and
 * seven paint colors, buys locked cars or nitro with coins kept in PlayerPrefs, then moves on to
 * the track or race scene. Start reads the saved car, color and multiplayer flag, loads
 * resolution-specific textures from Resources into a 24-slot gallery, and picks layout constants
 * for the screen-width bucket. Each frame, Update fades the car image in and re-enables the shared
 * base buttons, LateUpdate runs a 15-second multiplayer countdown, and OnGUI draws either one
 * popup window or the main screen. The navigation and color methods keep CarIndex (which car) and
 * selectedIndex (which gallery slot) in step through SelectColor, and LoadImages fills a slot only
 * on first use.
 */
using UnityEngine;

[System.Serializable]
public class CarOptionsScriptNew: MonoBehaviour
{

public	Texture2D back_iPhone;
	
public	Texture2D back_iPad;

//for popup
public	bool isBuyCarClicked = false;
/// <summary>
/// Popup flags; DrawGUI shows only the first one set, in the order match found, buy car, buy nitro,
/// out of coin.
/// </summary>
public	bool isOutOfCoin = false;
public	bool isBuySuccessful = false;

/// <summary>
/// Receives the rectangle returned by each GUI.Window call; the popups pass their own centred
/// rectangle rather than this one.
/// </summary>
private	Rect windowRect = new Rect(0 , 0,Screen.width ,Screen.height);
	
	public bool isBuyNitroClicked=false;

	public Texture2D btnOk_iPad;
	
	public Texture2D btnBuyNow_iPad;
	
	public Texture2D btnCancel_iPad;
	
	public Texture2D btnOk_iPhone;
	
	public Texture2D btnBuyNow_iPhone;
	
	public Texture2D btnCancel_iPhone;

//for loading effect 
public	bool isLoading = true;

public	Texture2D btnNitro_iPad;
	
	public Texture2D btnNitro_iPhone2x;
	
	public Texture2D btnNitro_iPhone;
	
/// <summary>
/// True until SetLoading runs; while it is set, Update keeps scheduling SetLoading.
/// </summary>
public	bool once = true;


public	GUISkin Skin;

public	Texture2D popupTexture_iPhone;
	
public	Texture2D popupTexture_iPad;

	//scale correction
	public float sizeFactor=1;
	
	private string font_iPad = "PopUp_Ipad";
	
	private string font_iPhone = "PopUp_Iphone";

public	Texture2D[] gallery_iPadUnlock;
	
	public Texture2D[] CarInfo_iPad;
	
	public Texture2D[] CarInfo_iPhone;
	
	/// <summary>
	/// Which car is shown, from 0 to CarCount-1. It indexes carNames, carInfo and carNameImage,
	/// while the PlayerPrefs lock keys count from 1, so car 0 uses "isCar1Locked".
	/// </summary>
	public int CarIndex = 0;
	
	/// <summary>
	/// Number of cars the arrows cycle through, also added into every slot number SelectColor
	/// computes. At 0, the next arrow always lands on car 0.
	/// </summary>
	public int CarCount = 0;

/// <summary>
/// Gallery slot drawn as the car picture: SelectColor(colorIndex) for an unlocked car, or CarIndex
/// for a locked car, so the locked picture in slot 1 or 2 shows.
/// </summary>
public	int selectedIndex = 0;
	

public	Texture2D previous_iPad;
	
public	Texture2D previous_iPhone;

public	Texture2D next_iPad;
	
public	Texture2D next_iPhone;
	
/// <summary>
/// Opacity of the car picture; reset to 0 on every car change and raised by Update.
/// </summary>
private	float alpha = 0;

public	Texture2D bg_iPad;
	
public	Texture2D bg_iPhone;

	//old select button
	
public	Texture2D selectCar_iPhone;
	
/// <summary>
/// Vertical offset in pixels, set per resolution bucket in InitializeTextures and used throughout
/// the GUI rectangle formulas.
/// </summary>
private	float addHeight = 0;

public	BaseGUIScript baseGUIScript;
	
public	int colorIndex = 0;

public	Texture2D selectedTexture;

public	Color colPreviousGUIColor;

public	Texture2D SelectedCarInfo;

public	string nitro;

public	int SelectColorTemp;

public	string[] CarName;

public	string[] ColorName;

public	Texture2D[] CarLogo_iPad;

public	Texture2D[] CarLogo_iPhone;
	
public	Texture2D[] CarLogo= new Texture2D[3];
	
public	float RatinaFactor = 1;
	
public	Texture2D[] CarNameImage;
	
public	Texture2D[] CarNameImage_;
	
public	Texture2D[] CarPrice_;

public	Texture2D[] ColorSelected_Ipad;

public	Texture2D[] ColorNormal_Ipad;

public	Texture2D ColorArrowUp_Ipad;

public	Texture2D ColorArrowDown_Ipad;

public	Texture2D[] ColorGradiantUP_Ipad;

public	Texture2D[] ColorGradiantDown_Ipad;

public	Texture2D[] ColorSelected_Iphone;

public	Texture2D[] ColorGradiantUP_Iphone;

public	Texture2D[] ColorGradiantDown_Iphone;

public	Texture2D ColorArrowUp_Iphone;

public	Texture2D ColorArrowDown_Iphone;

private	int incrementHeight = 1;

/// <summary>
/// Copy of the "MultiPlayer" preference. Nonzero turns on the countdown in LateUpdate and OnGUI;
/// ShowTrackOptionsScene only changes scene when it is zero.
/// </summary>
public	int isMultiPlayer;
	
public	float startTime = 0.0f;
	
public	float ellapsedTime;
	
public	int CountDownText;
	
/// <summary>
/// Set in Start for multiplayer; while true, DrawGUI shows only the match popup and SelectCar
/// returns at once.
/// </summary>
public	bool isMatchFound;

public	Texture2D[] CarPrice;

/// <summary>
/// Resources folder for the current bucket, such as "800/", set in InitializeTextures.
/// </summary>
public	string DevicePrefix;

public	Texture2D btnOk;
	
public	Texture2D btnBuyNow;
	
public	Texture2D btnCancel;

public	Texture2D btnback;
	
public	Texture2D popupTexture;
	
/// <summary>
/// Name of the style in Skin used for popup text, chosen per bucket.
/// </summary>
public	string font_heading;

public	Texture2D btnNitro;
	
	//car images
public	Texture2D[] gallery;

/// <summary>
/// Color-0 pictures of cars 1 and 2, swapped into the gallery when a car is bought.
/// </summary>
public	Texture2D[] gallery_Unlock;

public	Texture2D[] CarInfo;
	
public	Texture2D previous;
	
public	Texture2D next;

public	Texture2D bg;
	
public	Texture2D selectCar;
	
public	Texture2D StartRace;
	
	//for change button
	public	Texture2D colorArrowUp;
	
public	Texture2D colorArrowDown;
	
public	Texture2D[] colorSelected;
	//	currently highlighted color
	
public	Texture2D[] colorGradiantUP;
	//	The upper gradients
	
public	Texture2D[] colorGradiantDown;
	//	The lower gradients
	
public	string[] colorNames;
	
public	Texture2D[] carInfo;
	
public	string[] carNames;

public	Texture2D[] carNameImage;

public	Texture2D[] carPrice;

private	float buttonAlignment;
	
private	float factor;
	
private	float addX = 0;


/// <summary>
/// Divisor for the car picture's size in DrawGUI; at 480 wide, a 500-pixel texture is drawn 200
/// pixels wide (500 / 2.5).
/// </summary>
private	float carSizefactor;
	
private	int RightArrowX;
	
private	int LeftArrowX;

/// <summary>
/// Prices indexed by car number minus one, so car 1 costs 15000 and car 2 costs 25000; car 0 has no
/// entry.
/// </summary>
public	int[] amount;

private	float screenTopPos;

private	float screenLeftPos;

private	float imageScreenTopPos;

private	float imageScreenLeftPos;

private	float addSpace;

private	float colorGradientUpTopPos;


private	float colorGradientDownTopPos;

private	float colorGradientSelectedTopPos;

public	float xx;

public	float yy;



public	void Start() {

	// Normal time scale keeps Time.time, and with it the countdown, advancing.
	Time.timeScale = 1.0f;
	
	// Reference point for the 15-second multiplayer countdown in LateUpdate.
	startTime = Time.time;

	// Must exist on the main camera; later calls use it for click sounds and base buttons without
	// a null check.
	baseGUIScript = (BaseGUIScript)Camera.main.GetComponent("BaseGUIScript");
	
	// GetPreference creates missing keys with 0, so a first run starts on car 0.
	selectedIndex = GetPreference("SelectedCar");
	
		CarIndex = selectedIndex;
	
	colorIndex = GetPreference("Color");
	
	// Turns the saved car and color into a gallery slot; CarIndex must already be set because
	// SelectColor reads it.
	selectedIndex = SelectColor(colorIndex);
		
	isMultiPlayer = GetPreference("MultiPlayer");
		
		if (isMultiPlayer == 1)
			isMatchFound = true;
	
// These sizes set the data layout: 3 cars, 7 colors, 2 buyable cars and 24 gallery slots. That is
// enough for SelectColor's largest result, 7*2+6+3 = 23, when CarCount is 3.
CarLogo= new Texture2D[3];
		
carInfo = new Texture2D[3];
	
	    gallery = new Texture2D[24];
		
	    gallery_Unlock = new Texture2D[2];
		
	    carNameImage = new Texture2D[3];
		
	    carPrice = new Texture2D[2];
		
	    colorSelected = new Texture2D[7];
		
	    colorGradiantUP= new Texture2D[7];
		
	    colorGradiantDown= new Texture2D[7];
	
	
	
	// Order matters: names must exist before LoadImages and InitializeTextures build resource
	// paths from them. UpdateGallery must follow InitializeTextures so bought cars replace the
	// locked pictures it loads.
	InitializeCarNames();
	
	InitializeColorNames();
	
	InitializeAmount();
		
		LoadImages();
		
		InitializeTextures();
		
		UpdateGallery();
		
		
		// Centres the previous arrow in the left margin beside the background, drawn at width
		// bg.width/sizeFactor, and mirrors it on the right. For example, at 480 wide a 540-pixel
		// bg at 1.35 gives a 400-pixel panel and 40-pixel margins. A 20-pixel arrow then gets
		// LeftArrowX 10 and RightArrowX 40+400+10 = 450.
		LeftArrowX = (int)((((Screen.width - (bg.width / sizeFactor)) / 2) - previous.width) / 2);
		
		RightArrowX = (int)(((Screen.width - (bg.width / sizeFactor)) / 2) + (bg.width / sizeFactor) + LeftArrowX);
		
	}
	
/// <summary>
/// Read as amount[selectedIndex-1] in SelectCar and BuyCar.
/// </summary>
public	virtual  void InitializeAmount() {
		
		amount = new int[2];
		amount[0] = 15000;
		amount[1] = 25000;
		
	}
	
/// <summary>
/// Resource names of the three cars; the position in this array is the car index everywhere else.
/// </summary>
public	virtual  void InitializeCarNames() {
		
		carNames = new string[3];
		
		carNames[0] = "nissan";
		
		carNames[1] = "ferrari";
		
		carNames[2] = "porsche";
		
	}
	
/// <summary>
/// Seven paint names; their order is the order the color arrows step through and the index saved
/// under "Color".
/// </summary>
public	virtual  void InitializeColorNames() {
		
		colorNames = new string[7];
		
		colorNames[0] = "blue";
		
		colorNames[1] = "yellow";
		
		colorNames[2] = "red";
		
		colorNames[3] = "green";
		
		colorNames[4] = "pink";
		
		colorNames[5] = "purple";
		
		colorNames[6] = "rust";
		
	}
	
/// <summary>
/// Loads the bucket's textures and sets the layout constants the GUI formulas use; it must run
/// before the first OnGUI.
/// </summary>
public	virtual  void InitializeTextures() {
		
		string DeviceCode = null;
		
		// Width buckets: below 800 uses 480, 800 to 1023 uses 800, and 1024 or more uses 1024; a
		// 960-wide screen loads from "800/".
		int resulation = 480;
		
			if(Screen.width < 800)
			resulation = 480;
			else if (Screen.width >= 800 && Screen.width < 1024)
			resulation = 800;
			else if (Screen.width >= 1024)
			resulation = 1024;

		
		// Paths join folder and code, so at 800 wide the back button loads "800/800_back".
		DevicePrefix = resulation+"/";
		
		 DeviceCode = resulation+""; 
		
		btnback = (Texture2D)Resources.Load(DevicePrefix+DeviceCode+"_"+"back");
		
		next = (Texture2D)Resources.Load(DevicePrefix+DeviceCode+"_"+"nextbutton") ;

		
		previous = (Texture2D)Resources.Load(DevicePrefix+DeviceCode+"_"+"previousbutton") ;

		
		btnBuyNow = (Texture2D)Resources.Load(DevicePrefix+DeviceCode+"_"+"buy_now") ;
	
		
		btnOk = (Texture2D)Resources.Load(DevicePrefix+DeviceCode+"_"+"okay");
		
		btnCancel = (Texture2D)Resources.Load(DevicePrefix+DeviceCode+"_"+"cancle");
		
	
		selectCar = (Texture2D)Resources.Load(DevicePrefix+DeviceCode+"_"+"select_car");
		
		
		popupTexture = (Texture2D)Resources.Load(DevicePrefix+DeviceCode+"_"+"popup");
		
		bg = (Texture2D)Resources.Load(DevicePrefix+"Background/"+"bg") as Texture2D;
		
		btnNitro = (Texture2D)Resources.Load(DevicePrefix+"CarScreen/"+"nitro1") as Texture2D;
		
		//loading intial car and its color	
		
		gallery[0] = (Texture2D)Resources.Load(carNames[0]+"_"+colorNames[0]) as Texture2D;
		
		colorArrowUp = (Texture2D)Resources.Load(DevicePrefix+"CarScreen"+"/"+"new"+"/"+"arrowTop") as Texture2D;
		
		colorArrowDown = (Texture2D)Resources.Load(DevicePrefix+"CarScreen"+"/"+"new"+"/"+"arrowBottom") as Texture2D;
		
		// One loop fills three table sizes. For i of 1 and 2 it loads the buyable-car entries: the
		// locked picture in gallery[i], plus the color-0 picture and price at i-1. For i of 1 to 3
		// it loads specs and name images at i-1, and for i of 1 to 7 the seven color textures at
		// i-1.
		for(int i=1;i<=7;i++){
			
			if(i<3){
				
				gallery_Unlock[i-1] = (Texture2D)Resources.Load(carNames[i]+"_"+colorNames[0]) as Texture2D;
				
				gallery[i] = (Texture2D)Resources.Load(carNames[i]+"_"+"locked") as Texture2D;
				
				carPrice[i-1] = (Texture2D)Resources.Load(DevicePrefix+"CarScreen"+"/"+"price_"+carNames[i]) as Texture2D ;
			}
			
			if(i<4){
				carInfo[i-1] = (Texture2D)Resources.Load(DevicePrefix+"CarScreen"+"/"+"specs"+"/"+carNames[i-1]+"_"+"specs") as Texture2D;
				
				carNameImage[i-1] = (Texture2D)Resources.Load(DevicePrefix+"CarScreen"+"/"+carNames[i-1]) as Texture2D;
			}
			
			colorSelected[i-1] = (Texture2D)Resources.Load(DevicePrefix+"CarScreen/new/"+colorNames[i-1]+"Selected");
			
			colorGradiantUP[i-1] = (Texture2D)Resources.Load(DevicePrefix+"CarScreen/new/"+"gradient/"+colorNames[i-1]+"Selected");
			
			colorGradiantDown[i-1] = (Texture2D)Resources.Load(DevicePrefix+"CarScreen/new/"+"gradient/"+colorNames[i-1]+"_down_Selected");
			
		}
		
		
		//iphone default 480
		if(resulation == 480) {
			
			font_heading = "PopUp_Iphone";
			
			addHeight = 34; //34
			
			buttonAlignment = 7;
			
			sizeFactor = 1.35f; //1.35
			
			factor = 2;
			
			screenTopPos = 50; //50
			
			screenLeftPos = 72; //72
			
			addSpace = 5;
			
			carSizefactor = 2.5f;
			colorGradientUpTopPos = 112;
			colorGradientDownTopPos = 133;
			colorGradientSelectedTopPos = 169;
			
			incrementHeight = 8;
		}
		else{
			
			// Shared by the 800 and 1024 branches; the branch for widths above 1024 replaces it
			// with 2.
			factor = 2.7f;
			
	//         iphone 800 resulation =800		
			
			if(resulation == 800)
			{
				addHeight = 52;
				
				font_heading = "PopUp_800px";
				
				addX = 84;//84
				
				sizeFactor = 1.4f;
				
				screenTopPos = 85; //85
				
				screenLeftPos = 135;
				
				addSpace = 15;
				
				carSizefactor = 1.85f;
				
				buttonAlignment = 7;
				
				colorGradientUpTopPos = 158;
				
				colorGradientDownTopPos = 190;
				
				colorGradientSelectedTopPos = 247;
				incrementHeight = 12;
			}
			
			//ipAD 1024
			
			 else if(Screen.width == 1024 )
				
			
			{
				addHeight = 66;
				
				font_heading = "PopUp_Ipad";
				
				buttonAlignment =  -2;
				
	  			addX = 130;
				
				sizeFactor = 1.5f;
				
				screenTopPos = 105;//105
				
				screenLeftPos = 135;
				
				addSpace = 5;
				
				carSizefactor = 1.35f;
				
				colorGradientUpTopPos = 192;
				
				colorGradientDownTopPos = 235;
				
				colorGradientSelectedTopPos = 307;
				incrementHeight = 12;

		} else if (Screen.width > 1024){
		
				factor=2.0f;
				
			addHeight = 66;
				
				font_heading = "PopUp_Ipad";
				
				buttonAlignment =  -2;
				
	  			addX = 130;
				
				sizeFactor = 1.2f;
				
				screenTopPos = 125;
				
				screenLeftPos = 135;
				
				addSpace = 5;
				
				carSizefactor = 1.1f;
				
				colorGradientUpTopPos = 262;
				
				colorGradientDownTopPos = 306;
				
				colorGradientSelectedTopPos = 381;
				incrementHeight = 18;
				
		}
	}
	}
	
	
	
/// <summary>
/// Schedules SetLoading half a second later, the same delay Update uses while once is true.
/// </summary>
public	virtual  void StartInvoke() {
		Invoke("SetLoading",0.5f);
	}
	
/// <summary>
/// Clearing once stops Update from scheduling further calls.
/// </summary>
public	virtual  void SetLoading() {
		Debug.Log("Loading called");
		
		isLoading = false;
		
		once = false;
	}
	
/// <summary>
/// Builds three logos for the current car. CarLogo_iPad needs at least six entries: entries 0 to 2
/// for the other cars and entry i+3 for the car at CarIndex.
/// </summary>
public	virtual  void SetCarLogo() {
		for(int i=0;i<3;i++)
		{
			if(i==CarIndex)
			CarLogo[i] = CarLogo_iPad[i+3];
			else
			CarLogo[i] = CarLogo_iPad[i];
		}

	}
	
/// <summary>
/// Same selection as SetCarLogo, taken from CarLogo_iPhone.
/// </summary>
public	virtual  void SetCarLogoiPhone() {
		for(int i=0;i<3;i++)
		{
			if(i==CarIndex)
				CarLogo[i] = CarLogo_iPhone[i+3];
			else
				CarLogo[i] = CarLogo_iPhone[i];
		}
		
	}
	
	
/// <summary>
/// Loads lazily: a filled slot is kept, so the locked pictures in slots 1 and 2 and any color
/// already loaded are not reloaded. For example, CarIndex 1 with colorIndex 2 loads
/// carNames[1]+"_"+colorNames[2] into gallery[selectedIndex].
/// </summary>
public	virtual  void LoadImages(){
		
		if(gallery[selectedIndex] != null)
			return;
		
		string selectedColorName = colorNames[colorIndex];
		
		string selectedCarModel = carNames[CarIndex];
		
		gallery[selectedIndex] = (Texture2D)Resources.Load(selectedCarModel+"_"+selectedColorName, typeof(Texture2D)) as Texture2D;
		
	}
	
/// <summary>
/// Swaps in the unlocked picture for each car whose lock value is 2. Because GetPreference creates
/// absent keys, this pass also writes 0 for every missing key from "isCar1Locked" to
/// "isCar24Locked".
/// </summary>
public	virtual  void UpdateGallery() {
		for(int i=0;i<gallery.Length;i++)
		{
			if(GetPreference("isCar"+(i+1)+"Locked") == 2){	
				gallery[i] = gallery_Unlock[i-1];
		}				
		}
	}
	
public	virtual  void Update() {
		// Raises opacity by 0.1 per frame, so a fade from 0 takes about ten frames.
		if(!(alpha >= 1))
		alpha += 0.1f;
		
		// While once stays true, every frame queues another SetLoading call 0.5 s ahead; the first
		// one to run sets once to false.
		if(once)
			Invoke("SetLoading",0.5f);
		
		// Re-enabled every frame; DrawGUI, called later in the frame from OnGUI, hides them again
		// while a purchase popup is open, so they return the frame after it closes.
		ShowBaseButtons();
		
		if(Input.GetKeyDown(KeyCode.Escape))
		ShowSplashScene();
		
	}
	
public	virtual  void LateUpdate() {
		Debug.Log("++++++++++in Late Update");
		
		if(isMultiPlayer!=0)
		{
		Debug.Log("************** in multiplayer");
			
		Debug.Log("TimeScale"+Time.timeScale);
		
		// Countdown shown in OnGUI and the match popup: 15 minus whole seconds since Start, e.g.
		// 15 at 0.4 s and 0 at 15.2 s.
		ellapsedTime = Time.time - startTime;		
	
		CountDownText = 15 - (int)ellapsedTime;
			
		// After 15 s the race scene loads whether or not OK was pressed on the match popup.
		if(ellapsedTime > 15)
		{
			ShowLoader();
			
			Application.LoadLevel("GameScene");
		}
		
			
		}
		
	}
	
/// <summary>
/// Flags that BaseGUIScript reads for the shared settings, music and help buttons.
/// </summary>
public	virtual  void ShowBaseButtons() {
		baseGUIScript.showSettingButton = true;
		
		baseGUIScript.showMusicButton = true;
		
		baseGUIScript.showHelpButton = true;
	}
	
public	virtual  void HideBaseButtons() {
		baseGUIScript.showSettingButton = false;
		
		baseGUIScript.showMusicButton = false;
		
		baseGUIScript.showHelpButton = false;
	}
	
public	virtual  void OnGUI() {
		
		// Popup labels look up the style named font_heading in this skin.
		GUI.skin = Skin;
		
		Debug.Log(Screen.width);
		
		// Countdown number at top centre in multiplayer, drawn before DrawGUI.
		if(isMultiPlayer!=0)
		GUI.Label(new Rect(Screen.width/2,10,50,50),""+CountDownText);
		
			
		DrawGUI();
		
		
	}
	
/// <summary>
/// The four popups share window id 1 and are tested with else-if, so at most one shows; the main
/// screen is drawn only when none is open.
/// </summary>
public	virtual  void DrawGUI() {
		bool isTrue = true;
		float val = 0;
		// Above 1024 wide, val moves each color arrow 12.5 pixels toward the other and shifts the
		// select button 175 pixels right (25 * 7).
		if(Screen.width >1024)
		val  = 25;
		if (isMatchFound == isTrue)
		{
			// Popups are centred at popupTexture's size; inside the window callback, coordinates
			// are relative to the window's top-left corner.
			windowRect = GUI.Window(1, new Rect((Screen.width -popupTexture.width)/2 ,(Screen.height -popupTexture.height)/2 ,popupTexture.width ,popupTexture.height),id => MatchFound(), popupTexture ,string.Empty);
		}
		else if (isBuyCarClicked == isTrue)
		{
			windowRect = GUI.Window(1, new Rect((Screen.width -popupTexture.width)/2 ,(Screen.height -popupTexture.height)/2 ,popupTexture.width ,popupTexture.height),id => BuyCar(), popupTexture,string.Empty);
			
			HideBaseButtons();	
		}
		else if (isBuyNitroClicked == isTrue)
		{
			windowRect = GUI.Window(1, new Rect((Screen.width -popupTexture.width)/2 ,(Screen.height -popupTexture.height)/2 ,popupTexture.width ,popupTexture.height),id => BuyNitro(), popupTexture,string.Empty);
			
			HideBaseButtons();	
		}
		else if (isOutOfCoin == isTrue)	
		{
			windowRect = GUI.Window(1, new Rect((Screen.width -popupTexture.width)/2 ,(Screen.height -popupTexture.height)/2 ,popupTexture.width ,popupTexture.height),id => OutOfCoin(), popupTexture,string.Empty);
			
			HideBaseButtons();	
		}
		else
		{
		// Bottom-left back button; at 480 wide its top is Screen.height - btnback.height - 7 + 2 -
		// 34 - 8, i.e. 47 pixels above a plain bottom-aligned position.
		if (GUI.Button( new Rect(10,Screen.height - btnback.height - buttonAlignment + factor-addHeight -incrementHeight,btnback.width,btnback.height),btnback, string.Empty)) {
				
			
				
				ShowSplashScene();
				
			}
		
		//Display car name image
		
		Texture2D CarNameImage = this.carNameImage[CarIndex];
		
		GUI.DrawTexture(new Rect(Screen.width - CarNameImage.width-42 , screenTopPos,CarNameImage.width ,CarNameImage.height),CarNameImage);
		
		// Only lock value 1 counts as locked; the price is read at CarIndex-1 because car 0 has
		// none.
		if(GetPreference("isCar"+(CarIndex+1)+"Locked") == 1)
			GUI.Label(new Rect(Screen.width - CarNameImage.width-42 , screenTopPos-buttonAlignment*factor-addHeight/2,screenTopPos*carSizefactor ,screenTopPos*carSizefactor),carPrice[CarIndex-1] );
		
		
		// Nitro and color controls appear only for cars that are not locked.
		if(GetPreference("isCar"+(CarIndex+1)+"Locked") != 1)
		{
			
			if(GUI.Button( new Rect(screenLeftPos +addSpace,screenTopPos+addHeight+addSpace,btnNitro.width,btnNitro.height),btnNitro, string.Empty)) {
				
				// Nitro costs 500; a short balance opens the out-of-coin popup instead of the
				// purchase popup.
				if((GetVartualCurrencyAmount() - 500) < 0)
					isOutOfCoin = true;
				else
					isBuyNitroClicked = true;
				
			}	
			
			// The up arrow steps forward through colorNames and the down arrow steps backward;
			// both sit at the right edge, above and below the vertical centre by about
			// screenTopPos.
			if(GUI.Button( new Rect(Screen.width - (addHeight*sizeFactor) - buttonAlignment ,((Screen.height - next.height-addHeight + val)/2) -  screenTopPos+(addHeight/5),colorArrowUp.width ,colorArrowUp.height*1.9f),colorArrowUp, string.Empty)) {
				
				
				
				ShowNextColor();
					
		
				
			}
			
			if(GUI.Button( new Rect(Screen.width - (addHeight*sizeFactor) - buttonAlignment  ,((Screen.height - next.height-addHeight - val)/2) + screenTopPos-(addHeight/5),colorArrowDown.width ,colorArrowDown.height),colorArrowDown, string.Empty)) {
				
				
				
				ShowPreviousColor();
		
			}
			// Color strip: the next color's gradient on top, the current color in the middle, and
			// the previous color's gradient below, with SetNormalColor wrapping at both ends. Each
			// is drawn at the size of entry 0 of its array.
			GUI.DrawTexture(new Rect(Screen.width - (addHeight*sizeFactor) - buttonAlignment, colorGradientUpTopPos, colorGradiantUP[0].width, colorGradiantUP[0].height), colorGradiantUP[SetNormalColor(1)]);
			
			GUI.DrawTexture(new Rect(Screen.width - (addHeight*sizeFactor) - buttonAlignment, colorGradientDownTopPos, colorSelected[0].width, colorSelected[0].height), colorSelected[colorIndex]);
			
			GUI.DrawTexture(new Rect(Screen.width - (addHeight*sizeFactor) - buttonAlignment, colorGradientSelectedTopPos, colorGradiantDown[0].width, colorGradiantDown[0].height), colorGradiantDown[SetNormalColor(-1)]);
			
		}
		
		// Car arrows show for every car, locked or not, at the x positions computed in Start.
		if(GUI.Button( new Rect(LeftArrowX,(Screen.height - previous.height-addHeight)/2  ,previous.width,previous.height),previous, string.Empty)) 
		ShowPreviousImage();
		
		
		if(GUI.Button( new Rect(RightArrowX,(Screen.height - next.height-addHeight)/2  ,next.width,next.height),next, string.Empty)) 
		ShowNextImage();
		
		
		
		
		// Info and name images use CarIndex, while the picture uses selectedIndex, the gallery
		// slot.
		SelectedCarInfo = carInfo[CarIndex];
		
		GUI.DrawTexture(new Rect(40,screenTopPos+buttonAlignment ,SelectedCarInfo.width,SelectedCarInfo.height),SelectedCarInfo);
		
		selectedTexture = gallery[selectedIndex];
		
		// The fade alpha goes through GUI.color and is not restored, so the two buttons after the
		// picture use the same alpha.
		colPreviousGUIColor = GUI.color; 
		
		GUI.color = new Color(colPreviousGUIColor.r,colPreviousGUIColor.g, colPreviousGUIColor.b, alpha);
		
		GUI.DrawTexture(new Rect((Screen.width-(selectedTexture.width/carSizefactor))/2 , screenTopPos+(addHeight*factor)/sizeFactor ,selectedTexture.width/carSizefactor,selectedTexture.height/carSizefactor) ,selectedTexture);
		
		// Invisible button over the car picture, so tapping the car acts like the select button.
		if(GUI.Button( new Rect((Screen.width-(selectedTexture.width/carSizefactor))/2 , screenTopPos+(addHeight*factor)/sizeFactor ,selectedTexture.width/carSizefactor,selectedTexture.height/carSizefactor),string.Empty, string.Empty))
			SelectCar();
		
		
		if(GUI.Button( new Rect(150+addX-buttonAlignment+val *7,Screen.height - selectCar.height-addHeight-buttonAlignment-incrementHeight  ,selectCar.width,selectCar.height),selectCar, string.Empty)) {
		SelectCar();
		
		
		}
		
		
		}
		
		
	}
	
/// <summary>
/// Alternative layout using the _iPad textures, RatinaFactor and fixed pixel positions, with its
/// own arrangement when the screen is exactly 960 wide. Here the match popup is tested on its own,
/// so the purchase chain below is still evaluated while it is open.
/// </summary>
public	virtual  void DrawIPadGUI() {
		bool isTrue = true;
		
		
		
		
		if (isMatchFound == isTrue)
		{
			windowRect = GUI.Window(1, new Rect((Screen.width -popupTexture.width)/2 ,(Screen.height -popupTexture.height)/2 ,popupTexture.width ,popupTexture.height),id => MatchFound(), popupTexture ,string.Empty);
		}
		
			if (isBuyCarClicked == isTrue)
		{
			windowRect = GUI.Window(1, new Rect((Screen.width -popupTexture.width)/2 ,(Screen.height -popupTexture.height)/2 ,popupTexture.width ,popupTexture.height),id => BuyCar(), popupTexture,string.Empty);
		}
		else if (isBuyNitroClicked == isTrue)
		{
			windowRect = GUI.Window(1, new Rect((Screen.width -popupTexture.width)/2 ,(Screen.height -popupTexture.height)/2 ,popupTexture.width ,popupTexture.height),id => BuyNitro(), popupTexture,string.Empty);
		}
		else if (isOutOfCoin == isTrue)	
		{
			windowRect = GUI.Window(1, new Rect((Screen.width -popupTexture.width)/2 ,(Screen.height -popupTexture.height)/2 ,popupTexture.width ,popupTexture.height),id => OutOfCoin(), popupTexture,string.Empty);
		}
		else
		{
		
		//ie.The car Price
		if(GetPreference("isCar"+(CarIndex+1)+"Locked") == 1)
			GUI.Label(new Rect(Screen.width - CarPrice[CarIndex-1].width- 45/RatinaFactor , (140+ carNameImage[0].height)/RatinaFactor ,CarPrice[CarIndex-1].width,CarPrice[CarIndex-1].height),CarPrice[CarIndex-1] );
		
		//Coloring Variation buttons
		if(GetPreference("isCar"+(CarIndex+1)+"Locked") != 1)
		{
			// Outside 960 wide, seven fixed buttons 45 pixels apart, from y 224, pick a color
			// directly; each recomputes the slot and loads its picture.
			if(Screen.width != 960)
			{
			if(GUI.Button( new Rect(188/RatinaFactor , 210/RatinaFactor,btnNitro.width/RatinaFactor,btnNitro.height/RatinaFactor),btnNitro, string.Empty)) {
				
				if((GetVartualCurrencyAmount() - 500) < 0)
					isOutOfCoin = true;
				else
					isBuyNitroClicked = true;
				
			}	
			
			 if(GUI.Button ( new Rect(Screen.width-(104)+1, 224 , ColorNormal_Ipad[0].width, ColorNormal_Ipad[0].height),ColorNormal_Ipad[0],string.Empty))
			{
				
				colorIndex = 0;				
				
				selectedIndex = SelectColor(colorIndex);
				
				LoadImages();
			}
			
			if(GUI.Button ( new Rect(Screen.width-(104)+1, 269, ColorNormal_Ipad[0].width, ColorNormal_Ipad[0].height),ColorNormal_Ipad[1],string.Empty))
			{
				
				colorIndex = 1;				
				
				selectedIndex = SelectColor(colorIndex);
				
				LoadImages();				
			}
			
			if(GUI.Button ( new Rect(Screen.width-(104)+1, 314, ColorNormal_Ipad[0].width, ColorNormal_Ipad[0].height),ColorNormal_Ipad[2],string.Empty))
			{
				
				colorIndex = 2;				
				
				selectedIndex = SelectColor(colorIndex);
				
				LoadImages();
				
				
			}
			
			if(GUI.Button ( new Rect(Screen.width-(104)+1, 359, ColorNormal_Ipad[0].width, ColorNormal_Ipad[0].height),ColorNormal_Ipad[3],string.Empty))
			{
								
				colorIndex = 3;				
				
				selectedIndex = SelectColor(colorIndex);
				
				LoadImages();
			} 
			
			if(GUI.Button ( new Rect(Screen.width-(104)+1, 404, ColorNormal_Ipad[0].width, ColorNormal_Ipad[0].height),ColorNormal_Ipad[4],string.Empty))
			{				
				colorIndex = 4;				
				
				selectedIndex = SelectColor(colorIndex);
				
				LoadImages();
			}
			
			if(GUI.Button ( new Rect(Screen.width-(104)+1, 449, ColorNormal_Ipad[0].width, ColorNormal_Ipad[0].height),ColorNormal_Ipad[5],string.Empty))
			{				
				colorIndex = 5;				
				
				selectedIndex = SelectColor(colorIndex);
				
				LoadImages();
			}
			
			if(GUI.Button ( new Rect(Screen.width-(104)+1, 494, ColorNormal_Ipad[0].width, ColorNormal_Ipad[0].height),ColorNormal_Ipad[6],string.Empty))
			{				
				colorIndex = 6;				
				
				selectedIndex = SelectColor(colorIndex);
				
				LoadImages();
			}
			}
			else
			{
				// At 960 wide, arrows and a three-part color strip replace the seven buttons, as
				// in DrawGUI.
				if(GUI.Button( new Rect(80, 170 , btnNitro.width/RatinaFactor,btnNitro.height/RatinaFactor),btnNitro, string.Empty)) {
				
					if((GetVartualCurrencyAmount() - 500) < 0)
						isOutOfCoin = true;
					else
						isBuyNitroClicked = true;
				
				}
				
				if(GUI.Button( new Rect(Screen.width - (104) , 170 , ColorArrowUp_Ipad.width,ColorArrowUp_Ipad.height*1.5f),ColorArrowUp_Ipad, string.Empty)) {
				
					ShowNextColor();
				
				}
				
				if(GUI.Button( new Rect(Screen.width - (104) , 370 , ColorArrowDown_Ipad.width,ColorArrowDown_Ipad.height*1.3f),ColorArrowDown_Ipad, string.Empty)) {
				
					ShowPreviousColor();
				}
				
				GUI.DrawTexture(new Rect(Screen.width-(104)+1, 224 , ColorNormal_Ipad[0].width, ColorNormal_Ipad[0].height), ColorGradiantUP_Ipad[SetNormalColor(1)]);
				
				GUI.DrawTexture(new Rect(Screen.width-(104)+1, 269 , ColorSelected_Ipad[0].width, ColorSelected_Ipad[0].height), ColorSelected_Ipad[colorIndex]);
				
				GUI.DrawTexture(new Rect(Screen.width-(104)+1, 345 , ColorNormal_Ipad[0].width, ColorNormal_Ipad[0].height), ColorGradiantDown_Ipad[SetNormalColor(-1)]);
				
				//DummyButton
				
				if(GUI.Button( new Rect(Screen.width - (135) , 170 , ColorArrowUp_Ipad.width*2,ColorArrowUp_Ipad.height*6),string.Empty, string.Empty)) {}
				
			}
		
		}
		
		
		if(GUI.Button( new Rect(20,Screen.height - back_iPad.height-18-addHeight ,back_iPad.width,back_iPad.height),back_iPad, string.Empty)) {
				
			
				
				ShowSplashScene();
				
			}
		
		
		selectedTexture = gallery[selectedIndex];
		
		SelectedCarInfo = CarInfo[CarIndex];
		
		Color previousGUIColor;
		
		previousGUIColor = GUI.color;
		
		GUI.color = new Color(previousGUIColor.r, previousGUIColor.g, previousGUIColor.b, alpha);
		
		
		Texture2D carNameTexture = CarNameImage[CarIndex];
		
		if(Screen.width != 960){
		// Car Name
		GUI.DrawTexture(new Rect(Screen.width - carNameTexture.width/RatinaFactor-125+57/RatinaFactor , 135 /RatinaFactor,carNameTexture.width/RatinaFactor,carNameTexture.height/RatinaFactor), carNameTexture);
		
		
		if(GUI.Button( new Rect(Screen.width - next_iPad.width-100-50/RatinaFactor ,380+50/RatinaFactor,next_iPad.width*4 ,next_iPad.height*1.5f),next_iPad, string.Empty)) {
				
			
				
				ShowNextImage();
				
		}
		
		if(GUI.Button( new Rect(100-50/RatinaFactor ,380+50/RatinaFactor,previous_iPad.width*4 ,previous_iPad.height*1.5f),previous_iPad, string.Empty)) 
			
				ShowPreviousImage();

			
		}
		else{
			GUI.DrawTexture(new Rect(Screen.width - carNameTexture.width/RatinaFactor-130+80/RatinaFactor , 135 /RatinaFactor,carNameTexture.width/RatinaFactor,carNameTexture.height/RatinaFactor), carNameTexture);
		
		
		if(GUI.Button( new Rect(Screen.width - next_iPad.width-220/RatinaFactor ,430/RatinaFactor,next_iPad.width*4 ,next_iPad.height*1.5f),next_iPad, string.Empty)) {
				
			
				
				ShowNextImage();
				
		}
		
		if(GUI.Button( new Rect(50/RatinaFactor ,430/RatinaFactor,previous_iPad.width*4 ,previous_iPad.height*1.5f),previous_iPad, string.Empty)) 
			
				ShowPreviousImage();
			
		}
		
		GUI.DrawTexture(new Rect(90/RatinaFactor , 150 /RatinaFactor,SelectedCarInfo.width/RatinaFactor,SelectedCarInfo.height/RatinaFactor), SelectedCarInfo);
		
		if(Screen.width != 960)
		{
			
			GUI.DrawTexture(new Rect(142 , 280 /sizeFactor,selectedTexture.width/sizeFactor ,selectedTexture.height/sizeFactor), selectedTexture);
			
			if (GUI.Button( new Rect(142 , 280 /sizeFactor,selectedTexture.width/sizeFactor ,selectedTexture.height/sizeFactor),string.Empty, string.Empty))
		
			SelectCar();

			
		}
		else{
			// At 960 wide the car picture is drawn at 80 percent of its texture size (divided by
			// 1.25).
			GUI.DrawTexture(new Rect(142, 224 ,selectedTexture.width/1.25f ,selectedTexture.height/1.25f), selectedTexture);
			
			if (GUI.Button( new Rect(142, 224 ,selectedTexture.width/1.25f ,selectedTexture.height/1.25f),string.Empty, string.Empty))
		
			SelectCar();
			
			
			
		}
		
		
		if(GUI.Button( new Rect((Screen.width-selectCar.width)/2, Screen.height - back_iPad.height-18-addHeight,selectCar.width ,selectCar.height),selectCar, string.Empty)) 
		SelectCar();
		}
		
	}
	
/// <summary>
/// Maps a car and color to a gallery slot as 7 * CarIndex + colorId + CarCount, giving each car a
/// run of seven slots after an offset of CarCount. With CarCount 3, car 1 in color 2 is slot 7+2+3
/// = 12 and car 0 in color 0 is slot 3. Slots 0 to 2 are left to the pictures InitializeTextures
/// loads.
/// </summary>
public	virtual  int SelectColor(int colorId)
	{
		SelectColorTemp = CarIndex * 1 + colorId + (CarCount + (CarIndex * 6));
		
		return SelectColorTemp;
	}
	
public	virtual  void empty()
	{
		
	}
public	virtual  void SelectCar()
	{
		
		bool isTrue = true;
		
		// No car can be chosen while the match popup is up.
		if (isMatchFound == isTrue)
		{
			return;
		}
		
		baseGUIScript.PlayButtonClickClip();
		
		// The lock key and price use selectedIndex. After ShowNextImage or ShowPreviousImage lands
		// on a locked car, selectedIndex equals CarIndex, so car 1 reads "isCar2Locked" and
		// amount[0] = 15000.
		if(GetPreference("isCar"+(selectedIndex+1)+"Locked") == 1)
		{
			print("isCar"+(selectedIndex+1)+"Locked");
			print(GetPreference("isCar"+(selectedIndex+1)+"Locked"));
			Debug.Log(amount[selectedIndex-1]);
			// A short balance opens out-of-coin; otherwise the confirmation popup opens, and coins
			// are deducted only when its buy button is pressed.
			if((GetVartualCurrencyAmount() - amount[selectedIndex-1]) < 0)
				isOutOfCoin = true;
			else
				isBuyCarClicked = true;
		}
		else
			SaveInfoAndGotoNextScene();
		
	}

	

	

	//for single player pop up
	
public	virtual  void BuyNitro(){
		
		// Nitro count as text, with 0 shown as "no" in the message.
		nitro = GetPreference("NitroCount").ToString();
		
		if(nitro == "0")
			nitro = "no";

			// On 800-wide screens the popup text shifts 40 right and 30 up.
			if(Screen.width == 800)

			GUI.Label(new Rect(40,-30,popupTexture.width ,popupTexture.height	), "You currently have "+nitro+" extra Nitro(s). \n Do you want to buy Nitro for 500 coins?",font_heading );
			else
			GUI.Label(new Rect(0,0,popupTexture.width ,popupTexture.height	), "You currently have "+nitro+" extra Nitro(s). \n Do you want to buy Nitro for 500 coins?",font_heading );	
			
		
		// Buy and cancel sit side by side, 20 pixels apart and 40 above the popup bottom, both
		// placed by btnOk's width. In a 300-wide popup with 100-wide buttons, buy is at x 40 and
		// cancel at 40+100+20 = 160.
		if(GUI.Button (new Rect(((popupTexture.width - ( 2 * btnOk.width + 20))/2), (popupTexture.height-btnOk.height-40), btnBuyNow.width, btnBuyNow.height), btnBuyNow , string.Empty)) {
						
			// The deduction re-checks the balance; on failure the nitro popup is replaced by the
			// out-of-coin popup.
			isBuySuccessful = DeductVartualCurrencyAmount(500);
			
			if(isBuySuccessful)
				BuyNitroSuccessful();
			else
			{
				isBuyNitroClicked = false;
				
				isOutOfCoin = true;
			}
		}
		
		if(GUI.Button (new Rect((((popupTexture.width - ( 2 * btnOk.width + 20))/2) + btnOk.width + 20),(popupTexture.height-btnCancel.height-40),btnCancel.width,btnCancel.height), btnCancel , string.Empty ))
		{
			isBuyNitroClicked = false;
		}
		
		
	}
	
	
public	virtual  void OutOfCoin(){
		
		
			if(Screen.width == 800)
			GUI.Label(new Rect(40,-30,popupTexture.width ,popupTexture.height	),"You do not have enough coins.\nDo you want to buy coins?",font_heading);
			else
			GUI.Label(new Rect(0,0,popupTexture.width ,popupTexture.height	),"You do not have enough coins.\nDo you want to buy coins?",font_heading);
		
		// Buy leads to the purchase scene; cancel only closes the popup.
		if(GUI.Button (new Rect(((popupTexture.width - ( 2 * btnOk.width + 20))/2), (popupTexture.height-btnOk.height-40), btnBuyNow.width, btnBuyNow.height), btnBuyNow , string.Empty)) {
			
			
			isOutOfCoin = false;
			
			//Load the purchase scene! 
			
			Application.LoadLevel("PurchaseScene");
		}
		
		if(GUI.Button (new Rect((((popupTexture.width - ( 2 * btnOk.width + 20))/2) + btnOk.width + 20),(popupTexture.height-btnCancel.height-40),btnCancel.width,btnCancel.height), btnCancel , string.Empty ))
		{
			isOutOfCoin = false;
		}
		
		
	}
	
public	virtual  void BuyCar(){
		
		
			if(Screen.width == 800)
			GUI.Label(new Rect(40,-30,popupTexture.width ,popupTexture.height	), "Do you want to buy this car\nworth "+amount[selectedIndex-1]+" coins? ",font_heading);
			else
			GUI.Label(new Rect(0,0,popupTexture.width ,popupTexture.height	), "Do you want to buy this car\nworth "+amount[selectedIndex-1]+" coins? ",font_heading);
		
		if(GUI.Button (new Rect(((popupTexture.width - ( 2 * btnOk.width + 20))/2), (popupTexture.height-btnOk.height-40), btnBuyNow.width, btnBuyNow.height), btnBuyNow , string.Empty)) {
			
			
			
			// Coins are taken here; success unlocks the car, and failure switches to the
			// out-of-coin popup.
			isBuySuccessful = DeductVartualCurrencyAmount(amount[selectedIndex-1]);

			print(selectedIndex-1);
			
			if(isBuySuccessful)	
				BuyCarSuccessful();
			else
			{
				isBuyCarClicked = false;
				
			isOutOfCoin = true;
			}
			
		}
		
		if(GUI.Button (new Rect((((popupTexture.width - ( 2 * btnOk.width + 20))/2) + btnOk.width + 20),(popupTexture.height-btnCancel.height-40),btnCancel.width,btnCancel.height), btnCancel , string.Empty ))
		{
			isBuyCarClicked = false;
		}
		
		
	}
	
	//for multiplayer pop up
	
public	virtual  void MatchFound()
	{
		
		GUI.Label(new Rect(0,0,popupTexture.width ,popupTexture.height	), "MATCH FOUND\n\nStarting race in "+CountDownText + " seconds",font_heading	);
		

		
		// OK only closes the popup; the scene change comes from the LateUpdate countdown.
		if(GUI.Button (new Rect(((popupTexture.width - btnOk.width )/2), (popupTexture.height-btnOk.height-40), btnOk.width, btnOk.height), btnOk , string.Empty)) {

			isMatchFound = false;
			
		}
		
		
	}
	
public	virtual  bool DeductVartualCurrencyAmount(int amount)
	{
		
		
		print(" Current amount "+GetVartualCurrencyAmount());
		
		
		print("amount "+amount);
		
		// The parameter is reused for the new balance, which is the stored float balance truncated
		// to int. Balance 20000 and price 15000 store 5000 and return true; price 25000 gives
		// -5000, returns false and leaves the balance unchanged.
		amount = (int)(GetVartualCurrencyAmount() - amount);
		
		if(amount < 0)
		{
			// do not buy the car
			return false;	
		}
		else
		{
			PlayerPrefs.SetFloat("VartualAmount", amount);
			
			print(" after update "+GetVartualCurrencyAmount());
			
			// buy the new car - bought , update the coins.
			return true;
		}
		
		
		
		
	}
	
public	virtual  float GetVartualCurrencyAmount()
	{

		// A missing balance is created as 0, so a first-time player can buy nothing until coins
		// are added.
		if( !PlayerPrefs.HasKey("VartualAmount") ){
	
			PlayerPrefs.SetFloat("VartualAmount", 0);	
	
		}	
		
		return PlayerPrefs.GetFloat("VartualAmount");
		
	}
	
public	virtual  void ResetAmount()
	{

		// 25000 covers either car alone but not both (15000 + 25000 = 40000).
		PlayerPrefs.SetFloat("VartualAmount", 25000);	
		
	}
	
public	virtual  void BuyCarSuccessful()
	{
		// Shows the color-0 picture in the current slot and stores lock value 2, which
		// UpdateGallery reads on the next Start. Only selectedIndex 1 or 2 fits gallery_Unlock
		// here.
		gallery[selectedIndex] = gallery_Unlock[selectedIndex-1];
		
		SetPreference("isCar"+(selectedIndex+1)+"Locked",2);

		isBuyCarClicked = false;
		
	}
	
public	virtual  void BuyNitroSuccessful()
	{
		
		// Adds one to the saved nitro count, then logs the purchase event.
		SetPreference("NitroCount",(GetPreference("NitroCount")+1));
		
		FlurryBinding.logEvent( "Nitro Purchased", false );
		
		isBuyNitroClicked = false;
	}
	
public	virtual  void SaveInfoAndGotoNextScene()
	{
		// Saves the car and color that Start reads back under "SelectedCar" and "Color".
		SetPreference("SelectedCar",CarIndex);
		
		SetPreference("Color",colorIndex);
		
		//Show Track Options Scene
		ShowTrackOptionsScene();
	}

/// <summary>
/// Color preference with a default of 1 when absent, unlike the keyed overload's 0; the default is
/// written to PlayerPrefs.
/// </summary>
public	virtual	 int GetPreference()
	{
		if( !PlayerPrefs.HasKey("Color") ){
	
			SetPreference(1);	
	
		}	
		
		return PlayerPrefs.GetInt("Color");
	}

	
/// <summary>
/// An absent key is stored as 0 first, so every read also creates its key.
/// </summary>
public	virtual  int GetPreference(string key)
	{
		if( !PlayerPrefs.HasKey(key) ){
	
			SetPreference(key, 0);	
	
		}	
		
		return PlayerPrefs.GetInt(key);
	}
	
public	virtual  void SetPreference(int v)
	{
		PlayerPrefs.SetInt("Color",v);	
	}
	
public	virtual  void SetPreference(string key, int v)
	{
		PlayerPrefs.SetInt(key,v);	
	}

public	virtual  void ShowPreviousImage()
	{
		baseGUIScript.PlayButtonClickClip();
		
		// Restarts the fade for the new car.
		alpha = 0;
		
		selectedIndex = CarIndex;
		
		selectedIndex--;
		
		CarIndex = selectedIndex;
		
		// Wraps below zero to the last car; with CarCount 3, car 0 goes to car 2.
		if(selectedIndex <0){
			selectedIndex = CarCount - 1;
			CarIndex = selectedIndex;
		}
		
		// Unlocked cars move to their color slot; a locked car keeps selectedIndex equal to
		// CarIndex so its locked picture shows.
		if(GetPreference("isCar"+(CarIndex+1)+"Locked") != 1)
		{
			
			selectedIndex = SelectColor(colorIndex);
			
		}
		
		LoadImages();
		
	}
	
	
public	virtual  void ShowNextImage()
	{
		baseGUIScript.PlayButtonClickClip();
		
		alpha = 0;
		
		selectedIndex = CarIndex;
		
		selectedIndex++;
		
		CarIndex = selectedIndex;
		
		// Past the last car wraps to car 0; with CarCount 3, car 2 goes to 0.
		if(selectedIndex > CarCount-1)
		{
			selectedIndex = 0;
			
			CarIndex = selectedIndex;
			
		}
		if(GetPreference("isCar"+(CarIndex+1)+"Locked") != 1)
		{
			
			selectedIndex = SelectColor(colorIndex);
		}
		
		LoadImages();
		
	}
	
	
public	virtual  void ShowPreviousColor()
	{
		
		// Color changes keep the current car and the fade; the index wraps between 0 and 6.
		colorIndex --;
		
		if(colorIndex < 0)
			colorIndex = 6;
		
		
		selectedIndex = SelectColor(colorIndex);
		
		LoadImages();
	}
	
	
public	virtual  void ShowNextColor()
	{
		colorIndex++;
		
		if(colorIndex > 6)
			colorIndex = 0;
		
		selectedIndex = SelectColor(colorIndex);
		
		LoadImages();
		
	}
	
	
/// <summary>
/// Neighbouring color index for the strip: colorIndex 6 with i = 1 returns 0, and colorIndex 0 with
/// i = -1 returns 6. Any result above 6 returns 0 and any below 0 returns 6, so the wrap is exact
/// only for offsets of one.
/// </summary>
public	virtual  int SetNormalColor(int i)
	{
		int colorIndexTemp = colorIndex + i;
		
		if(colorIndexTemp >= 0)
		{
			if(colorIndexTemp <=6)
			return colorIndexTemp;
			
			else
			return 0;		
		}
		else
		{			
			return 6;		
		}
	}
	
public	virtual  void ShowSplashScene()
	{
		ShowLoader();
		
		//Multiplayer off
		SetPreference("MultiPlayer",0);
		
		Application.LoadLevel("SplashScene");
	}
	
	
public	virtual  void ShowLoader()
	{		
		// Plays the click, then shows the loader of the LoadingScript on the main camera, which
		// must be present.
		baseGUIScript.PlayButtonClickClip();
		
		LoadingScript loadingScript = (LoadingScript)Camera.main.GetComponent("LoadingScript");
		
		loadingScript.ShowLoader();
	}
	
public	virtual  void ShowTrackOptionsScene()
	{
	
		// In multiplayer nothing happens here; the LateUpdate countdown loads the race scene
		// instead.
		if(isMultiPlayer == 0)
		{
		ShowLoader();
		
		//Show Track Options Scene
		Application.LoadLevel("TrackOptionsScene");
		}
	}
public	virtual  void Main() {}
}
