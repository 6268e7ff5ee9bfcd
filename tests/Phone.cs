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

	/// <summary>Goes from the main menu through car, track and background selection to the race start.</summary>
	protected void ToRace()
	{
		ToMainMenu();
		Tap("480/480_game");
		Tap("480/480_select_car");
		Tap("480/480_select_track");
		Tap("480/480_start_race");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Frames(300);
		Assert.True(Script<GameScript>().isGameStarted);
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
