using System;
using Boo.Lang;
using UnityEngine;
using Math = System.Math;
[Serializable]
public class LoadingScript : MonoBehaviour
{
	public bool isLoadingStart;
	public GUISkin Skin;
	public bool isHelpLoaderStart;
	public bool isGameLoading;
	string loadingStyle;
	string GameLoadingStyle;
	string loading;
	public int isTrail;
	public int xx;
	public int yy;
	public LoadingScript()
    {
    }
	public virtual void Start()
	{
		isLoadingStart = false;
		isHelpLoaderStart = false;
		loadingStyle = "Loading_Custom_iPad";
		GameLoadingStyle = "GameLoading_iPad";
		loading = "Loading_iPad";
		// Widths other than 480 and 800 keep the iPad styles; at 960 only the game-loading style
		// is replaced.
		if (Screen.width == 480)
		{
			loadingStyle = "Loading_Custom_iPhone";
			GameLoadingStyle = "GameLoading_iPhone";
			loading = "Loading_iPhone";
		}
		else if (Screen.width == 800)
		{
			loadingStyle = "LoadingCustom_800px";
			GameLoadingStyle = "LoadingCustom_800px";
			loading = "Loading_iPad";
		}
		if (Screen.width == 960)
		{
			GameLoadingStyle = "GameLoading_iPhone2x";
		}
	}
	public virtual void OnGUI()
	{
		bool flag = true;
		GUI.skin = Skin;
		if (isLoadingStart == flag)
		{
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Loading...", ((GUIStyle)loading));
			GUI.depth = 0;
		}
		if (isHelpLoaderStart == flag)
		{
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Loading...", ((GUIStyle)loadingStyle));
		}
		if (isGameLoading == flag)
		{
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Loading...", ((GUIStyle)GameLoadingStyle));
			// For trial races on widths other than 480 and 800, a popup note is drawn over the
			// game loading box, in a fixed rect at width 1024 and a larger offset one otherwise.
			if (isTrail == 1 && Screen.width != 480 && Screen.width != 800)
			{
				if (Screen.width == 1024)
				{
					GUI.Box(new Rect(0, 0, 740, 1000), "(Not applicable for Trail race)", ((GUIStyle)(("PopUp_Iphone"))));
				}
				else
				{
					GUI.Box(new Rect(50, 0, 780, 1240), "(Not applicable for Trail race)", ((GUIStyle)(("PopUp_Iphone"))));
				}
			}
		}
	}
	public virtual void ShowLoader()
	{
		isLoadingStart = true;
	}
	public virtual void ShowHelpLoader()
	{
		isHelpLoaderStart = true;
	}
	public virtual void ShowGameLoading()
	{
		isGameLoading = true;
		// A missing key is stored and read as 0, so no trial popup appears.
		isTrail = GetPreference("IsTrialRace");
	}
	public virtual int GetPreference(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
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
