/*
 * Checks single game rules: race ranking, the wrong-way check, car audio, steering, AI waypoints,
 * car and track unlocking and time formatting. Each test reaches its scene through the Phone base.
 * It then sets state directly (transforms, wheel rpm, PlayerPrefs) or reports contacts, runs
 * frames and reads back the HUD, audio sources or stored keys. The helpers below run one frame
 * after each contact and read the player car's audio and yaw.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Phone
{
	/// <summary>
	/// The one frame lets the game react before the caller checks the screen.
	/// </summary>
	static void Contact(string kind, string a, string b)
	{
		Assert.Null(Host.Contact(kind, a, b));
		Frames(1);
	}

	static bool Playing(string clip)
	{
		// Searches every AudioSource under the player car, so a clip counts as playing whichever
		// child holds it.
		return PlayerCar.GetComponentsInChildren(typeof(AudioSource)).Cast<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip);
	}

	static float Heading() { return PlayerCar.transform.eulerAngles.y; }

	[Fact]
	public void RankingGoesByLapThenCheckpointThenDistance()
	{
		ToRace();
		// The player has passed checkpoints 1 and 2 and AI_Car_1 only 1, so the player leads; an
		// AI lap crossing then puts that car ahead whatever its checkpoints.
		Contact("enter", PlayerCar.name, "1");
		Contact("enter", PlayerCar.name, "2");
		Contact("enter", "AI_Car_1", "1");
		Frames(60);
		Assert.True(Shows("POSITION : 1st"));

		Contact("enter", "AI_Plate_3", "FinishLine");
		Frames(60);
		Assert.True(Shows("POSITION : 2nd"));

		// With AI_Car_1 level on checkpoints, distance decides: moving the player onto checkpoint
		// 3 lifts it to 2nd, and moving it back drops it to 3rd.
		Contact("enter", "AI_Car_1", "2");
		Frames(60);
		Assert.True(Shows("POSITION : 3rd"));
		Vector3 start = PlayerCar.transform.position;
		PlayerCar.transform.position = GameObject.Find("3").transform.position;
		Frames(60);
		Assert.True(Shows("POSITION : 2nd"));
		PlayerCar.transform.position = start;
		Frames(60);
		Assert.True(Shows("POSITION : 3rd"));
	}

	[Fact]
	public void WrongWayFromNinetyDegreesShowsAndCostsThisCrossingAndTheNext()
	{
		ToRace();
		// 80 degrees is not flagged and 100 is, bracketing the ninety-degree limit.
		PlayerCar.transform.rotation = Quaternion.Euler(0, 80, 0);
		Contact("stay", "Plate", "WrongWayTriggers");
		Assert.False(Shows("WRONG WAY"));
		PlayerCar.transform.rotation = Quaternion.Euler(0, 100, 0);
		Contact("stay", "Plate", "WrongWayTriggers");
		Assert.True(Shows("WRONG WAY"));

		// The first crossing after wrong way keeps LAP 1, and so does the next one even though the
		// car faces forward; only the third counts.
		Contact("enter", "Plate", "FinishLine");
		Assert.True(Shows("LAP 1 of 3"));
		PlayerCar.transform.rotation = Quaternion.identity;
		Contact("stay", "Plate", "WrongWayTriggers");
		Assert.False(Shows("WRONG WAY"));
		Contact("enter", "Plate", "FinishLine");
		Assert.True(Shows("LAP 1 of 3"));
		Contact("enter", "Plate", "FinishLine");
		Assert.True(Shows("LAP 2 of 3"));
	}

	[Fact]
	public void CarSoundsFollowTheRacePauseWrongWayAndEffectsSetting()
	{
		ToGameScene();
		Frames(1);
		Assert.True(Playing("engine"));
		Assert.True(Playing("race music"));
		Frames(300);
		PlayerCar_Script player = PlayerCar.GetComponent<PlayerCar_Script>();
		player.FrontLeftWheel.rpm = player.FrontRightWheel.rpm = 1000;
		Frames(2);
		// Pitch follows wheel rpm: 1000 * 1.88 / 3000 + 1 is about 1.627, and with nitro the
		// factor becomes 1.41, about 1.470.
		Assert.Equal(1000 * 1.88f / 3000 + 1, PlayerCar.audio.pitch, 3);
		Tap("nitro", frames: 3);
		Assert.Equal(1000 * 1.41f / 3000 + 1, PlayerCar.audio.pitch, 3);

		Tap("common/pause");
		Assert.True(Playing("button click"));
		Assert.False(Playing("engine") || Playing("race music"));
		Tap("common/resume");
		Assert.True(Playing("engine") && Playing("race music"));

		// Facing backwards for 31 frames starts the wrong way alert; facing forward for 31 frames
		// stops it.
		PlayerCar.transform.rotation = Quaternion.Euler(0, 180, 0);
		Contact("stay", "Plate", "WrongWayTriggers");
		Frames(31);
		Assert.True(Playing("wrong way alert"));
		PlayerCar.transform.rotation = Quaternion.identity;
		Contact("stay", "Plate", "WrongWayTriggers");
		Frames(31);
		Assert.False(Playing("wrong way alert"));

		Tap("common/pause");
		Tap("common/option");
		// Index 1 is the second on button, the effects toggle, since sound is still on here.
		Tap("480/480_on", 1);
		Assert.Equal(0, PlayerPrefs.GetInt("Effect"));
		Tap("480/480_back");
		Tap("common/resume");
		// The click has ended by now: a clip's length is not kept here.
		foreach (AudioSource source in PlayerCar.GetComponentsInChildren(typeof(AudioSource))) if (source.clip?.name == "button click") source.Stop();
		// With effects off, pausing plays no click, and wrong way shows its label with neither
		// engine nor alert sound while the race music keeps playing.
		Tap("common/pause");
		Assert.False(Playing("button click"));
		Tap("common/resume");
		PlayerCar.transform.rotation = Quaternion.Euler(0, 180, 0);
		Contact("stay", "Plate", "WrongWayTriggers");
		Frames(31);
		Assert.True(Shows("WRONG WAY"));
		Assert.False(Playing("engine") || Playing("wrong way alert"));
		Assert.True(Playing("race music"));
	}

	[Fact]
	public void TiltSteersByTheSensitivityAndArrowsSteerWhenChosen()
	{
		ToRace();
		float heading = Heading();
		Host.Tilt(0.5f);
		Frames(10);
		// A 0.5 tilt for 10 frames turns 15 degrees and no tilt holds the heading; with
		// SensitivityOffset 200 the same tilt adds 30 more, reaching heading plus 45.
		Assert.Equal(heading + 15, Heading(), 2);
		Host.Tilt(0);
		Frames(10);
		Assert.Equal(heading + 15, Heading(), 2);
		Set("SensitivityOffset", 200);
		Host.Tilt(0.5f);
		Frames(10);
		Assert.Equal(heading + 45, Heading(), 2);

		// Control 2 switches to arrow buttons, so tilt no longer turns the car; holding the left
		// arrow for 10 frames turns 30 degrees the other way.
		Set("Control", 2);
		Frames(10);
		Assert.Equal(heading + 45, Heading(), 2);
		Frames(1);
		Rect left = Element("left arrow").rect;
		float before = Heading();
		Frames(10);
		Assert.Equal(before, Heading(), 2);
		Host.Hold(left.x + 10, left.y + 10);
		Frames(10);
		Host.Release();
		Assert.Equal(before - 30, Heading(), 2);
	}

	[Fact]
	public void AICarHeadsForItsNextWaypointAndWrapsToTheFirst()
	{
		ToRace();
		AICar_Script ai = Script<AICar_Script>("AI_Car_1");
		// Skip(1) drops Waypoints1's own transform, which GetComponentsInChildren lists first.
		Transform[] waypoints = GameObject.Find("Waypoints1").GetComponentsInChildren(typeof(Transform)).Cast<Transform>().Skip(1).ToArray();
		Assert.Same(waypoints[0], ai.wayTransform);
		Assert.True(ai.FrontLeftWheel.steerAngle < 0);
		// Placing the AI on waypoint k makes it aim at k + 1; the modulo makes the last waypoint
		// wrap to the first.
		for (int k = 0; k < waypoints.Length; k++)
		{
			ai.transform.position = waypoints[k].position;
			Frames(2);
			Assert.Same(waypoints[(k + 1) % waypoints.Length], ai.wayTransform);
		}
		Vector3 checkpoint = GameObject.Find("1").transform.position;
		// After passing checkpoint 1 and losing contact with BottomSurface, the AI is expected to
		// be put back on that checkpoint within 70 frames.
		Contact("enter", "AI_Car_1", "1");
		Contact("uncollide", "AI_Car_1", "BottomSurface");
		for (int f = 0; f < 70 && !ai.transform.position.Equals(checkpoint); f++) Frames(1);
		Assert.Equal(checkpoint, ai.transform.position);
		ai.transform.position = waypoints[1].position;
		Frames(30);
		Assert.Equal(waypoints[1].position, ai.transform.position);
	}

	[Fact]
	public void CarScreenColoursWrapAroundAndEachCarColourHasItsSlot()
	{
		ToMainMenu();
		// Unlocks the third car; with the second still locked, previous from the first car wraps
		// to the third and then shows the locked second.
		Set("isCar3Locked", 2);
		Tap("480/480_game");
		// From the first colour, the down arrow wraps to the last one and up comes back.
		Tap("480/CarScreen/new/arrowBottom");
		Assert.True(Shows("nissan_rust"));
		Tap("480/CarScreen/new/arrowTop");
		Assert.True(Shows("nissan_blue"));
		Tap("480/CarScreen/new/arrowTop");
		Tap("480/480_previousbutton");
		Assert.True(Shows("porsche_yellow"));
		Tap("480/480_previousbutton");
		Assert.True(Shows("ferrari_locked"));
		Tap("480/480_nextbutton");
		// The stored Color of 1 is what the colour arrows left selected, saved with car index 2.
		Tap("480/480_select_car");
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedCar"));
		Assert.Equal(1, PlayerPrefs.GetInt("Color"));
	}

	[Fact]
	public void TrackPurchaseRechecksTheBalanceAndTheLockValueDecides()
	{
		ToMainMenu();
		PlayerPrefs.SetFloat("VartualAmount", 7000);
		Set("isTrack3Locked", 2);
		Tap("480/480_game");
		Tap("480/480_select_car");
		Tap("480/480_nextbutton");
		Tap("480/480_buy_now");
		// The balance is lowered between the prompt and the confirm; the confirm checks again, so
		// nothing is taken and the second track stays at 1.
		PlayerPrefs.SetFloat("VartualAmount", 100);
		Tap("480/480_buy_now");
		Assert.True(Shows("You do not have enough coins.\nDo you want to buy coins?"));
		Assert.Equal(100f, PlayerPrefs.GetFloat("VartualAmount"));
		Assert.Equal(1, PlayerPrefs.GetInt("isTrack2Locked"));
		Tap("480/480_cancle");

		// The third track shows unlocked only because its key was set to 2, and it is selected as
		// index 2.
		Tap("480/480_nextbutton");
		Assert.True(Shows("480/Track/track3"));
		Tap("480/480_select_track");
		Assert.Equal("BackgroundOptionsScene", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedTrack"));
	}

	[Fact]
	public void FormatTimeShowsMinutesSecondsAndTenths()
	{
		Launch();
		GameScript game = new GameObject("timer").AddComponent<GameScript>();
		// 125.37 s is 2 min 5 s, and its 0.37 s gives tenth 3, zero-padded to 03; FinishLineScript
		// formats 75.3 s the same way as 01 : 15 : 03.
		Assert.Equal("02 : 05 : 03", game.FormatTime(125.37f));
		Assert.Equal("01 : 15 : 03", new GameObject("line").AddComponent<FinishLineScript>().FormatTime(75.3f));
	}
}
