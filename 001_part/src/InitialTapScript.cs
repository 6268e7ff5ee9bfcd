using System;
using Boo.Lang;
using UnityEngine;
using Math = System.Math;
[Serializable]
public class InitialTapScript : MonoBehaviour
{
	public Texture2D loadingTexture_iPhone;
	public Texture2D loadingTexture_iPad;
	public Texture2D loadingTexture_retina;
	public Texture2D welmevex_iPhone;
	public Texture2D welmevex_iPad;
	public Texture2D welmevex_ratina;
	public string DevicePrefix = string.Empty;
	Texture2D loadingTexture = null;
	Texture2D welmevex = null;
	Texture2D texture = null;
	float factor = 1f;
	public int bannerY = 500;
	public bool hasShown = false;
	public bool featureAppHasShownUp = false;
	public InitialTapScript()
    {
    }
	public virtual void Start()
	{
		InitializeTapJoy();
		featureAppHasShownUp = false;
		PlayerPrefs.SetInt("tapjoyFeatureApp", 0);
		FlurryBinding.startSession("YOUR_FLURRY_API_KEY");
		GameCenter centers = (GameCenter)Camera.main.GetComponent("GameCenter");
		InitializeTextures();
		// A missing key is created as 0, so on first run this block locks the extra tracks and
		// cars and zeroes the counters; later runs leave these keys as stored.
		if (GetPreference("isTrack2Locked") == 0)
		{
			print("InitialTapScene Tracks Locked");
			SetPreference("isTrack2Locked", 1);
			SetPreference("isTrack3Locked", 1);
			SetPreference("isTrack4Locked", 1);
			SetPreference("isCar2Locked", 1);
			SetPreference("isCar3Locked", 1);
			SetPreference("NitroCount", 0);
			SetPreference("SelectedCar", 0);
		}
		// Unlike the block above, these four keys are reset on every start.
		SetPreference("CustomSongSelected", 0);
		SetPreference("MultiPlayer", 1);
		SetPreference("Control", 1);
		SetPreference("SelectedTrack", 0);
	}
	public virtual void SwitchTexture()
	{
		texture = loadingTexture;
		Invoke("LoadSplashScene", 3);
		if (GetPreference("IsAdsRemoved") == 0 && !featureAppHasShownUp)
		{
			TapjoyPlugin.GetFeaturedApp();
			featureAppHasShownUp = true;
		}
		if (PlayerPrefs.GetInt("tapjoyFeatureApp") == 1)
		{
			PlayerPrefs.SetInt("tapjoyFeatureApp", 0);
			LoadSplashScene();
		}
	}
	public virtual void LoadSplashScene()
	{
		CreateAdd();
		Application.LoadLevel("SplashScene");
	}
	public virtual void CreateAdd()
	{
		if (GetPreference("IsAdsRemoved") == 0)
		{
		}
	}
	public virtual void InitializeTapJoy()
	{
	}
	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
		// OnGUI runs at least once per frame, so a new delayed SwitchTexture call is queued each
		// time; the first swap comes two seconds after the first frame.
		Invoke("SwitchTexture", 2);
	}
	public virtual void InitializeTextures()
	{
		int width = 480;
		if (Screen.width < 800)
		{
			width = 480;
		}
		else if (Screen.width >= 800 && Screen.width < 1024)
		{
			width = 800;
		}
		else if (Screen.width >= 1024)
		{
			width = 1024;
		}
		// Builds a prefix such as "800/800_" for widths 800 to 1023, so textures load from
		// Resources paths like "800/800_splash".
		DevicePrefix = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition((((object)width)), "/"), (((object)width))), "_");
		loadingTexture = ((Texture2D)(Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(DevicePrefix, "splash"))));
		welmevex = ((Texture2D)(Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(DevicePrefix, "tp"))));
		texture = welmevex;
	}
	public virtual int GetPreference(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			// A first read of a missing key stores 0 and then returns it.
			SetPreference(key, 0);
		}
		return PlayerPrefs.GetInt(key);
	}
	public virtual void SetPreference(string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
	}
	public virtual void Main()
	{
	}
}
