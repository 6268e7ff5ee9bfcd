// The scenes of the game, built in code as the editor would have saved them: the objects that the
// scripts look up, with plain inspector values. Art assigned in an inspector is a blank texture
// with a name and a size.
using System;
using System.IO;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Starts a run of the player: registers the scenes and loads the first one.</summary>
	public static void Start(int width, int height, string prefsFile, string logFile)
	{
		Host.Reset(width, height, prefsFile, logFile);
		Host.RegisterScene("InitialTapScene", InitialTapScene);
		Host.RegisterScene("SplashScene", SplashScene);
		Host.RegisterScene("SoundOptionsScene", () => Menu<SoundOptionScript>(true));
		Host.RegisterScene("ControlOptionsScene", () => Menu<ControlOptionScript>(true));
		Host.RegisterScene("PurchaseScene", PurchaseScene);
		Host.RegisterScene("CarOptionsScene", () => Menu<CarOptionsScriptNew>(false).CarCount = 3);
		Host.RegisterScene("TrackOptionsScene", TrackOptionsScene);
		Host.RegisterScene("BackgroundOptionsScene", () => Menu<BackgroundOptionsScript>(false));
		Host.RegisterScene("GameScene", GameScene);
		Host.LoadFirstScene("InitialTapScene");
	}

	static Texture2D Art(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }

	static Texture2D[] Art(string name, int count, int width, int height)
	{
		var textures = new Texture2D[count];
		for (int i = 0; i < count; i++) textures[i] = Art(name + " " + i, width, height);
		return textures;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	static GameObject MainCamera()
	{
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		return camera;
	}

	static void InitialTapScene()
	{
		GameObject camera = MainCamera();
		camera.AddComponent<InitialTapScript>();
		camera.AddComponent<GameCenter>();
		camera.AddComponent<DeviceOrientationScript>();
		new GameObject("AudioListener").AddComponent<BackgroundAudioScript>().audioClip = Clip("menu music");
	}

	/// <summary>A menu screen: the shared buttons, the screen's own script and the loading overlays.</summary>
	static T Menu<T>(bool withMediaPlayer) where T : MonoBehaviour
	{
		GameObject camera = MainCamera();
		camera.AddComponent<BaseGUIScript>().buttonClickAudioClip = Clip("button click");
		T screen = camera.AddComponent<T>();
		camera.AddComponent<LoadingScript>();
		if (withMediaPlayer) camera.AddComponent<MediaPlayer>();
		return screen;
	}

	static void SplashScene()
	{
		Menu<SplashScript>(true);
		// The connection check downloads a file of this machine's own.
		Camera.main.gameObject.AddComponent<DownloadSpeedTest>().url = new Uri(Path.Combine(Resources.folder, "common", "loader.png")).AbsoluteUri;
	}

	static void PurchaseScene()
	{
		PurchaseScript purchase = Menu<PurchaseScript>(false);
		purchase.Coin_iPhone = Art("coin", 160, 60);
		purchase.Coin_iPad = Art("coin", 160, 60);
		purchase.back_iPhone = Art("back", 60, 30);
		purchase.back_iPad = Art("back", 120, 60);
		purchase.okayTexture = Art("okay", 120, 45);
	}

	static void TrackOptionsScene()
	{
		TrackOptionScript1 tracks = Menu<TrackOptionScript1>(false);
		tracks.gallery = new Texture2D[4];
		tracks.gallery_Unlock = new Texture2D[3];
	}
}
