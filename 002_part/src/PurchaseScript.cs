using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles in-game purchases.
/// </summary>
public class PurchaseScript : MonoBehaviour {
	/// <summary>
	/// The lodaing style in-game.
	/// </summary>
	private string loadingStyle = "Loading";
	
	/// <summary>
	/// Is a purchase waiting for a reply.
	/// </summary>
	private bool isWaiting;
	
	/// <summary>
	/// Is a scene being loaded.
	/// </summary>
	private bool isLoading;
	
	/// <summary>
	/// Should we present a display window.
	/// </summary>
	private bool showMessageWindow;
	
	/// <summary>
	/// The currency texture iPad.
	/// </summary>
	public Texture2D Coin_iPad;
	
	/// <summary>
	/// The currency texture iPhone.
	/// </summary>
	public Texture2D Coin_iPhone;
	
	/// <summary>
	/// The default gui skin.
	/// </summary>
	public GUISkin Skin;
	
	/// <summary>
	/// The text for the on-screen message.
	/// </summary>
	private string message = string.Empty;
	
	/// <summary>
	/// The purchase that has been made by the user in-game.
	/// </summary>
	private string selectedPurchase;
	
	/// <summary>
	/// The back button texture iPhone.
	/// </summary>
	public Texture2D back_iPhone;
	
	/// <summary>
	/// The back button texture iPad.
	/// </summary>
	public Texture2D back_iPad;
	
	/// <summary>
	/// The height offset of the display toolbar.
	/// </summary>
	private int addHeight;
	
	/// <summary>
	/// The button texture iPad.
	/// </summary>
	public Texture2D btn_iPad;
	
	/// <summary>
	/// The button texture iPhone.
	/// </summary>
	public Texture2D btn_iPhone;
	
	/// <summary>
	/// The currency amount of the selected pack.
	/// </summary>
	private int selectedPack;
	
	/// <summary>
	/// The okay button texture used within the in-game message window.
	/// </summary>
	public Texture2D okayTexture;
	
	/// <summary>
	/// Coins credited per pack. The same values appear in the button labels and, through
	/// selectedPack, in the amount added.
	/// </summary>
	private int BRONZE=4000;
	private int SILVER=9000;
	private int GOLD=15000;

    private bool showRemoveAdButton = true;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// Only a width of exactly 480 takes the iPhone layout, and every other width uses the iPad
		// one. The Skin needs styles named Loading_iPhone and Loading_iPad.
		if (Screen.width==480) {
			addHeight=32;
			loadingStyle+="_iPhone";
		} else {
			addHeight=66;
			loadingStyle+="_iPad";
		}
		// GetPreference stores 0 for a missing key, so the Remove AD button shows until RemoveAds
		// saves 1.
		if(GetPreference("IsAdsRemoved") ==1) {
			showRemoveAdButton=false;
		}
	}

	/// <summary>
	/// Ons the GUI.
	/// </summary>
	void OnGUI () {
		GUI.skin=Skin;
		
		if (Screen.width==480) {
			CreateiPhoneGUI();
		} else {
			CreateiPadGUI();
		}
		
		// The overlays are drawn after the buttons so they cover them. Clicks during a purchase
		// are ignored by the isWaiting checks.
		if (isWaiting) {
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),"Please Wait...",loadingStyle);
		} 
		
		if (isLoading) {
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),"Loading...",loadingStyle);
		}
		
		if (showMessageWindow) {
			GUI.Window(1,new Rect(0,0,Screen.width,Screen.height),onAlertWindow,string.Empty);
		}
	}

	/// <summary>
	/// Creates the i phone GU.
	/// </summary>
	private void CreateiPhoneGUI () {
		GUI.DrawTexture(new Rect((Screen.width-Coin_iPhone.width/2)/2-10,Screen.height-Coin_iPhone.height/2-addHeight-10,Coin_iPhone.width/2,Coin_iPhone.height/2),Coin_iPhone);
		GUI.Label(new Rect((Screen.width-Coin_iPhone.width/2)/2-10 -76,Screen.height-Coin_iPhone.height/2-addHeight-13,Coin_iPad.width,Coin_iPad.height),GetVartualCurrencyAmount().ToString()+"coins","CoinWindow_iPhone");
		
		if (GUI.Button(new Rect((Screen.width-422)/2,110,422,29),"Bronze Pack : "+BRONZE+" coins ","Button_iPhone")) {
			OnPurchaseButtonClick(BRONZE,"com.carumba.bronzepack");
		};
		if (GUI.Button(new Rect((Screen.width-422)/2,155,422,29),"Silver Pack : "+SILVER+" coins ","Button_iPhone")) {
			OnPurchaseButtonClick(SILVER,"com.carumba.silverpack");
		};
		if (GUI.Button(new Rect((Screen.width-422)/2,200,422,29),"Gold Pack : "+GOLD+" coins","Button_iPhone")) {
			OnPurchaseButtonClick(GOLD,"com.carumba.goldpack");
		};

		if (showRemoveAdButton) {
			if (GUI.Button(new Rect((Screen.width-422)/2,65,422,29),"Remove AD","Button_iPhone")) {
				OnRemoveAdsButtonClick();
			};
		}
	
		if (GUI.Button(new Rect(10,Screen.height-back_iPhone.height-7-addHeight,back_iPhone.width,back_iPhone.height),back_iPhone,string.Empty)) {
			ShowSplashScene();	
		};
	}

	/// <summary>
	/// Creates the i pad GU.
	/// </summary>
	private void CreateiPadGUI () {
		GUI.DrawTexture(new Rect((Screen.width-Coin_iPad.width)/2,Screen.height-Coin_iPad.height-addHeight-19,Coin_iPad.width,Coin_iPad.height),Coin_iPad);
		// The format "{0:0,0}" groups thousands, so 13000 shows as 13,000. Values below 10 get a
		// leading zero, so 5 shows as 05.
		GUI.Label(new Rect((Screen.width-Coin_iPad.width)/2-10,Screen.height-Coin_iPad.height-addHeight-7.5f,Coin_iPad.width,Coin_iPad.height),string.Format("{0:0,0}",GetVartualCurrencyAmount())+" coins","CoinWindow_iPad");
		
		// At a width of 960 the rows sit 80 px higher: Remove AD is at 150 and the packs at
		// 230/310/390, instead of 230 and 310/390/470.
		if(Screen.width == 960)
			CreateRatinaGUI();
		
		else
		{
		if (GUI.Button(new Rect(0,310,(845),57),"        Bronze Pack : "+BRONZE+" coins ","Button_iPad")) {
			OnPurchaseButtonClick(BRONZE,"com.carumba.bronzepack");
		};
		if (GUI.Button(new Rect(0,390,(845),57),"        Silver Pack : "+SILVER+" coins ","Button_iPad")) {
			OnPurchaseButtonClick(SILVER,"com.carumba.silverpack");
		};
		if (GUI.Button(new Rect(0,470,(845),57),"        Gold Pack : "+GOLD+" coins ","Button_iPad")) {
			OnPurchaseButtonClick(GOLD,"com.carumba.goldpack");
		};

		if (showRemoveAdButton) {
			if (GUI.Button(new Rect(0,230,(845),57),"        Remove AD ","Button_iPad")) {
				OnRemoveAdsButtonClick();
			};
		}
		
		if (GUI.Button(new Rect(20,Screen.height-back_iPad.height-18-addHeight,back_iPad.width,back_iPad.height),back_iPad,string.Empty)) {
			ShowSplashScene();	
		};
      }
	}
	
	private void CreateRatinaGUI()
	{
	
		if (GUI.Button(new Rect(0,230,(845),57),"        Bronze Pack : "+BRONZE+" coins ","Button_iPad")) {
			OnPurchaseButtonClick(BRONZE,"com.carumba.bronzepack");
		};
		if (GUI.Button(new Rect(0,310,(845),57),"        Silver Pack : "+SILVER+" coins ","Button_iPad")) {
			OnPurchaseButtonClick(SILVER,"com.carumba.silverpack");
		};
		if (GUI.Button(new Rect(0,390,(845),57),"        Gold Pack : "+GOLD+" coins ","Button_iPad")) {
			OnPurchaseButtonClick(GOLD,"com.carumba.goldpack");
		};

		if (showRemoveAdButton) {
			if (GUI.Button(new Rect(0,150,(845),57),"        Remove AD ","Button_iPad")) {
				OnRemoveAdsButtonClick();
			};
		}
		
		if (GUI.Button(new Rect(20,Screen.height-back_iPad.height-18-addHeight,back_iPad.width,back_iPad.height),back_iPad,string.Empty)) {
			ShowSplashScene();	
		};
	}

	/// <summary>
	/// Ons the remove ads button click.
	/// </summary>
	void OnRemoveAdsButtonClick () {
		// Only one store request may be pending. A second click would overwrite selectedPurchase
		// before StopLoading reads it.
		if (isWaiting) {
			return;
		}
		
		selectedPurchase="ADS";
		
		isWaiting=true;
		AppStoreBinding.purchaseProduct("removeads", this);
	}

	/// <summary>
	/// Ons the purchase button click.
	/// </summary>
	/// <param name='s'>
	/// Amount of currency.
	/// </param>
	/// <param name='productid'>
	/// Product identifier.
	/// </param>
	void OnPurchaseButtonClick (int s, string productid) {
		if (isWaiting) {
			return;
		}
		
		// Set before the request because StopLoading uses these values to decide what to grant.
		selectedPack=s;
		selectedPurchase="COINS";

		isWaiting=true;
		AppStoreBinding.purchaseProduct(productid, this);
	}

	/// <summary>
	/// Stops the loading.
	/// </summary>
	/// <param name='returnMessage'>
	/// Message to display.
	/// </param>
	/// <param name='successFlag'>
	/// Whether the purchase succeeded.
	/// </param>
	public void StopLoading (string returnMessage, bool successFlag) {
		message=returnMessage;
		
		isWaiting=false;
		
		// On failure only returnMessage is shown and nothing is granted. Any selectedPurchase
		// other than "COINS" counts as ad removal.
		if (successFlag) {
			Dictionary<string,string> productInfo=new Dictionary<string, string>();
			
			if (selectedPurchase=="COINS") {
				message=selectedPack+" coins have been\nadded to your account.";
				AddCoinsInAccount();
				
				productInfo.Add("Type",selectedPack+"Coins");
			} else {
				message="In-App ads have been removed\nfrom the game.";
				
				productInfo.Add("Type","Ads");

				RemoveAds();
			}
			FlurryBinding.logEventWithParameters("In-App Purchase",productInfo,false);
		}

		showMessageWindow=true;
	}
	
	/// <summary>
	/// Adds coins to a local save value.
	/// </summary>
	private void AddCoinsInAccount () {
		// The balance is stored as a float under "VartualAmount", so 4000 plus a 9000 pack saves
		// 13000.
		float a=GetVartualCurrencyAmount()+selectedPack;
		PlayerPrefs.SetFloat("VartualAmount",a);
	}
	
	/// <summary>
	/// Gets the vartual currency amount.
	/// </summary>
	/// <returns>
	/// The vartual currency amount.
	/// </returns>
	private float GetVartualCurrencyAmount () {
		// A missing key is written as 0, so both the display and AddCoinsInAccount start from
		// zero.
		if (!PlayerPrefs.HasKey("VartualAmount")) {PlayerPrefs.SetFloat("VartualAmount",0);}
		return PlayerPrefs.GetFloat("VartualAmount");
	}
	
	/// <summary>
	/// Shows the splash scene.
	/// </summary>
	private void ShowSplashScene () {
		isLoading=true;
		Application.LoadLevel("SplashScene");
	}
	/// <summary>
	/// Gets the preference for a the given key.
	/// </summary>
	/// <returns>
	/// The preference value.
	/// </returns>
	/// <param name='key'>
	/// Key.
	/// </param>
	private int GetPreference (string key) {
		if (!PlayerPrefs.HasKey(key)) {
			SetPreference(key,0);
		}
		return PlayerPrefs.GetInt(key);
	}
	
	/// <summary>
	/// Sets the preference for a given key.
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	private void SetPreference (string key, int v) {
		PlayerPrefs.SetInt(key,v);
	}
	void RemoveAds()
	{
		// The flag is saved first so that Start hides the button on later runs.
		PlayerPrefs.SetInt("IsAdsRemoved",1);
		TapjoyPlugin.RefreshDisplayAd(false);
		TapjoyPlugin.HideDisplayAd();
		showRemoveAdButton=false;
	}
	/// <summary>
	/// Creers the alert.
	/// </summary>
	/// <param name='windowId'>
	/// Window identifier.
	/// </param>
	private void onAlertWindow (int windowId) {
		int xpos=500;
		int ypos=300;
		int padTop=70;
		float scale=1;
		
		// The iPhone alert uses a smaller 300x150 box and shrinks the okay texture by 1.5, so a 90
		// px wide texture draws at 60.
		if (Screen.width==480) {
			xpos=300;
			ypos=150;
			padTop=30;
			scale=1.5f;
		}
		
		float s=okayTexture.width/scale;
		float h=okayTexture.height/scale;
		
		GUI.Box(new Rect((Screen.width-xpos)/2,(Screen.height-ypos)/2,xpos,ypos),string.Empty);
		GUI.Label(new Rect((Screen.width-xpos)/2,(Screen.height-ypos)/2+padTop,xpos,150),message);
		
		// The okay button sits padTop*3 below the box top: 210 px on iPad and 90 px on iPhone.
		if (GUI.Button(new Rect((Screen.width-s)/2,(Screen.height-ypos)/2+padTop*3,s,h),okayTexture,string.Empty)) {
			showMessageWindow=false;
		}
	}
}
