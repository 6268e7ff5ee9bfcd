// Plays the game as a user would: launches it through the example's scenes, taps what the
// screen shows and runs frames.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Phone : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory("race-test").FullName;

	protected void Launch(int width = 480, int height = 320)
	{
		Scenes.Start(width, height, Path.Combine(folder, "prefs.txt"), Path.Combine(folder, "Player.log"));
	}

	/// <summary>Launches and waits for the main menu.</summary>
	protected void ToMainMenu(int width = 480, int height = 320)
	{
		Launch(width, height);
		Frames(170);
		Assert.Equal("SplashScene", Application.loadedLevelName);
	}

	protected static void Frames(int count) { Host.Frames(count); }

	protected static GUIElement Element(string content)
	{
		return GUI.lastFrame.LastOrDefault(e => e.content == content) ?? throw new Xunit.Sdk.XunitException("not on screen: " + content + "\n" + string.Join("\n", GUI.lastFrame));
	}

	protected static bool Shows(string content) { return GUI.lastFrame.Any(e => e.content == content); }

	/// <summary>Taps the middle of the index-th control that shows that content, then runs two frames.</summary>
	protected static void Tap(string content, int index = 0, int frames = 2)
	{
		GUIElement control = GUI.lastFrame.Where(e => e.content == content && e.kind != "Texture" && e.kind != "Label").ElementAtOrDefault(index);
		Rect r = (control ?? Element(content)).rect;
		Host.Tap(r.x + r.width / 2, r.y + r.height / 2);
		Frames(frames);
	}

	/// <summary>Goes from the main menu through car, track and background selection to GameScene.</summary>
	protected void ToGameScene(int width = 480, int height = 320)
	{
		ToMainMenu(width, height);
		string p = width + "/" + width + "_";
		Tap(p + "game");
		Tap(p + "select_car");
		Tap(p + "select_track");
		Tap(p + "start_race");
		Assert.Equal("GameScene", Application.loadedLevelName);
	}

	/// <summary>To GameScene, then through the countdown.</summary>
	protected void ToRace(int width = 480, int height = 320)
	{
		ToGameScene(width, height);
		Frames(300);
		Assert.True(Game.isGameStarted);
	}

	protected static GameScript Game { get { return Script<GameScript>(); } }
	protected static GameObject PlayerCar { get { return Game.GetCarObject(); } }

	protected static T Script<T>(string objectName = "Main Camera") where T : Component
	{
		return GameObject.Find(objectName).GetComponent<T>();
	}

	protected static void Set(string key, int value) { PlayerPrefs.SetInt(key, value); }

	public void Dispose()
	{
		Assert.Empty(Host.Exceptions);
	}
}
