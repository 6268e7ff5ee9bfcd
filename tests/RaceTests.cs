/*
 * Plays races in GameScene through the Phone base. Races are driven by reporting trigger contacts
 * through Host.Contact and advancing frames. The HUD, results window, PlayerPrefs and audio are
 * then read back. The last test instead times a download against a local HTTP listener to check
 * the slow-connection flag.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class RaceTests : Phone
{
	/// <summary>
	/// Each crossing is a trigger enter on FinishLine followed by 10 frames; Host.Contact must
	/// return null every time.
	/// </summary>
	static void Cross(string plate, int times)
	{
		for (int i = 0; i < times; i++)
		{
			Assert.Null(Host.Contact("enter", plate, "FinishLine"));
			Frames(10);
		}
	}

	[Fact]
	public void TournamentRaceRunsFromTheCountdownToTheResultsAndTheReward()
	{
		ToGameScene();
		Assert.True(Shows("countdown 4"));
		// 300 frames carry the race past the countdown.
		Frames(300);
		foreach (string hud in new[] { "LAP 1 of 3", "POSITION : 3rd", "0", "common/speedometer", "common/needle", "common/pause" })
			Assert.True(Shows(hud), hud);
		Rect dial = Element("common/speedometer").rect, needle = Element("common/needle").rect;
		// The needle's centre must sit at the dial's vertical centre, and the camera must be 10
		// units behind the car on z, to one decimal.
		Assert.Equal(dial.y + dial.height / 2, needle.y + needle.height / 2);
		Assert.Equal(PlayerCar.transform.position.z - 10, Camera.main.transform.position.z, 1);
		Assert.Null(Host.Contact("enter", "Plate", "RightTurn"));
		Frames(1);
		Assert.True(Shows("turn right"));
		// A 50-coin pickup is credited to VartualAmount at once and its object removed; after the
		// player's next finish crossing it is back.
		Assert.Null(Host.Contact("enter", "CarBody", "Coin-0"));
		Frames(1);
		Assert.True(Shows("50"));
		Assert.Null(GameObject.Find("Coin-0"));
		Assert.Equal(50f, PlayerPrefs.GetFloat("VartualAmount"));

		// Three AI crossings put that car ahead; the player's first crossing shows LAP 2 of 3, and
		// three more finish the race.
		Cross("AI_Plate_2", 3);
		Cross("Plate", 1);
		Assert.True(Shows("LAP 2 of 3"));
		Assert.NotNull(GameObject.Find("Coin-0"));
		Cross("Plate", 3);
		Frames(100);
		// Result names are read from the column at x 180 in ResultStyle_Iphone; the two cars that
		// did not finish show dashes.
		string[] rows = GUI.lastFrame.Where(e => e.style == "ResultStyle_Iphone" && e.rect.x == 180).Select(e => e.content).ToArray();
		Assert.Equal(new[] { "Peter", "My Car", "- - - - -", "- - - - -" }, rows);
		Assert.True(Shows("-- : -- : --"));
		Assert.True(Shows("Coins Collected: 50 coins "));
		Assert.True(Shows("Reward: 500 coins"));
		// 50 collected plus the 500 reward gives 550.
		Assert.Equal(550f, PlayerPrefs.GetFloat("VartualAmount"));
		Assert.False(PlayerCar.audio.isPlaying);
		Tap("480/480_home");
		Assert.Equal("SplashScene", Application.loadedLevelName);
		Assert.Equal(0.5f, Script<AudioSource>("AudioListener").volume);
	}

	[Fact]
	public void PauseStopsTimeAndItsWindowSetsOptionsResumesRestartsAndQuits()
	{
		ToRace(1024, 768);
		Tap("common/pause");
		Assert.True(Shows("common/resume"));
		// Time.time must not move over 30 paused frames.
		float paused = Time.time;
		Frames(30);
		Assert.Equal(paused, Time.time);

		Tap("common/option");
		// Both taps use index 0: once sound shows off, index 0 is the effects toggle.
		Tap("1024/1024_on", 0);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.True(Script<AudioSource>("AudioListener").mute);
		Tap("1024/1024_on", 0);
		Assert.Equal(0, PlayerPrefs.GetInt("Effect"));
		Tap("1024/1024_accelerometer");
		Assert.Equal(2, PlayerPrefs.GetInt("Control"));
		Rect slider = Element("0.50").rect;
		Host.Tap(slider.x + slider.width * 0.2f, slider.y + 5);
		Frames(2);
		Assert.Equal(80, PlayerPrefs.GetInt("SensitivityOffset"));
		Tap("1024/1024_back");
		Tap("common/resume");
		Frames(1);
		Assert.True(Time.time > paused);
		Assert.False(Shows("common/resume"));

		// Escape opens the pause window again, which is where restart is tapped.
		Host.Key(KeyCode.Escape);
		Frames(2);
		Tap("common/restart");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.True(Shows("countdown 4"));
		Frames(300);
		Tap("common/pause");
		Tap("common/home");
		Assert.Equal("SplashScene", Application.loadedLevelName);
	}

	[Fact]
	public void TrialRaceHasNoOpponentsNoCoinsAndNoPositionBadge()
	{
		ToMainMenu();
		Tap("480/480_trial");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Frames(300);
		Assert.True(Shows("TRIAL RACE"));
		Assert.Null(GameObject.Find("AI_Car_1"));
		Assert.Null(GameObject.Find("Coin-0"));
		// No position line is drawn, and four finish crossings neither change the label nor end
		// the game.
		Assert.DoesNotContain(GUI.lastFrame, e => e.content.StartsWith("POSITION"));
		Cross("Plate", 4);
		Assert.True(Shows("TRIAL RACE"));
		Assert.False(Game.IsGameOver());
	}

	[Fact]
	public void DownloadTimingSetsWhetherTheConnectionIsSlow()
	{
		ToMainMenu();
		// The first launch's measurement must come out as 1/30 s to three decimals, which does not
		// count as slow.
		Assert.Equal(1f / 30, Script<DownloadSpeedTest>().EllapesTime, 3);
		Assert.False(Constants.isConnectionSlow);

		// Port 0 lets the OS pick a free port; the listener is stopped so HttpListener can bind to
		// that port.
		var port = new TcpListener(IPAddress.Loopback, 0);
		port.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
		port.Stop();
		using var server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		var answer = new ManualResetEventSlim();
		Task serving = Task.Run(() =>
		{
			HttpListenerContext request = server.GetContext();
			// The response is held until answer is set after ten frames, so the download cannot
			// complete before then.
			answer.Wait();
			request.Response.OutputStream.Write(new byte[1024]);
			request.Response.Close();
		});
		Launch();
		while (Application.loadedLevelName != "SplashScene") Frames(1);
		DownloadSpeedTest speedTest = Script<DownloadSpeedTest>();
		speedTest.url = url;
		Frames(10);
		answer.Set();
		serving.Wait(5000);
		// Polls up to 2000 times, sleeping 5 ms each time, until a measurement is recorded.
		for (int i = 0; i < 2000 && speedTest.EllapesTime == 0; i++) { Thread.Sleep(5); Frames(1); }
		Frames(2);
		Assert.True(speedTest.EllapesTime > 0.3f, "download took " + speedTest.EllapesTime + " s, server " + serving.Status);
		Assert.True(Constants.isConnectionSlow);
	}
}
