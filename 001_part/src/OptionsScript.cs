using System;
using Boo.Lang;
using UnityEngine;
using Math = System.Math;
[Serializable]
public class OptionsScript : MonoBehaviour
{
	public Texture2D carTexture_iPhone;
	public Texture2D carTexture_iPad;
	public Texture2D garageTexture_iPhone;
	public Texture2D garageTexture_iPad;
	public Texture2D back_iPhone;
	public Texture2D back_iPad;
	float addHeight;
	BaseGUIScript baseGUIScript;
	public float btnWidth;
	public float btnHeight;
	public float columnWidth;
	public OptionsScript()
    {
    }
	public virtual void Start()
	{
		baseGUIScript = (BaseGUIScript)Camera.main.GetComponent("BaseGUIScript");
		if (Screen.width == 480 || Screen.width == 800)
		{
			addHeight = 32;
		}
		else
		{
			addHeight = 66;
		}
	}
	public virtual void OnGUI()
	{
		if (Screen.width == 480 || Screen.width == 800)
		{
			DrawIPhoneGUI();
		}
		else
		{
			DrawIPadGUI();
		}
	}
	public virtual void DrawIPhoneGUI()
	{
		btnWidth = carTexture_iPhone.width;
		btnHeight = carTexture_iPhone.height;
		// The spare width is split into five columns. The left button starts two columns in and
		// the right one ends two columns from the edge, leaving one column between them. Example:
		// width 1024 with 200-pixel buttons gives (1024-400)/5 = 124.8, left x 249.6, right x
		// 1024-200-249.6 = 574.4.
		columnWidth = (Screen.width - btnWidth * 2) / 5;
		if (GUI.Button(new Rect(columnWidth * 2, (Screen.height - btnHeight) / 2, btnWidth, btnHeight), carTexture_iPhone, ((GUIStyle)(""))))
		{
			ShowCarOptionsScene();
		}
		if (GUI.Button(new Rect(Screen.width - btnWidth - (columnWidth * 2), (Screen.height - btnHeight) / 2, btnWidth, btnHeight), garageTexture_iPhone, ((GUIStyle)(""))))
		{
			ShowInAppPurchaseScene();
		}
		if (GUI.Button(new Rect(10, Screen.height - back_iPhone.height - 7 - addHeight, back_iPhone.width, back_iPhone.height), back_iPhone, ((GUIStyle)(""))))
		{
			ShowSplashScene();
		}
	}
	public virtual void DrawIPadGUI()
	{
		btnWidth = carTexture_iPad.width;
		btnHeight = carTexture_iPad.height;
		columnWidth = (Screen.width - btnWidth * 2) / 5;
		if (GUI.Button(new Rect(columnWidth * 2, (Screen.height - btnHeight) / 2, btnWidth, btnHeight), carTexture_iPad, ((GUIStyle)(""))))
		{
			ShowCarOptionsScene();
		}
		if (GUI.Button(new Rect(Screen.width - btnWidth - (columnWidth * 2), (Screen.height - btnHeight) / 2, btnWidth, btnHeight), garageTexture_iPad, ((GUIStyle)(""))))
		{
			ShowInAppPurchaseScene();
		}
		if (GUI.Button(new Rect(20, Screen.height - back_iPad.height - 16 - addHeight, back_iPad.width, back_iPad.height), back_iPad, ((GUIStyle)(""))))
		{
			ShowSplashScene();
		}
	}
	public virtual void ShowSplashScene()
	{
		ShowLoader();
		Application.LoadLevel("SplashScene");
	}
	public virtual void ShowInAppPurchaseScene()
	{
		ShowLoader();
		Application.LoadLevel("PurchaseScene");
	}
	public virtual void ShowCarOptionsScene()
	{
		// The car button opens GameScene.
		ShowLoader();
		Application.LoadLevel("GameScene");
	}
	public virtual void ShowLoader()
	{
		baseGUIScript.PlayButtonClickClip();
		LoadingScript loader = (LoadingScript)Camera.main.GetComponent("LoadingScript");
		loader.ShowLoader();
	}
	public virtual void Main()
	{
	}
}
