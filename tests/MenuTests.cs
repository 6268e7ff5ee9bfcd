/*
 * Drives the menu scenes end to end through the Phone base. Each test launches with prefs in its
 * own temp folder, taps controls by the content they draw and advances frames. It then checks
 * PlayerPrefs keys, the loaded level name and what the last GUI frame showed. Lock keys hold 1
 * while locked and 2 once bought, and the coin balance lives in the float key VartualAmount, so
 * purchases are checked by reading those keys directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Phone
{
	[Fact]
	public void FirstLaunchShowsTheSplashStoresTheLocksAndOpensTheMainMenu()
	{
		// The 30, 60 and 80 frames add up to the 170 that ToMainMenu waits; the two logos are
		// checked partway through, before SplashScene is loaded.
		Launch();
		Frames(30);
		Assert.True(Shows("480/480_tp"));
		Frames(60);
		Assert.True(Shows("480/480_splash"));
		Frames(80);
		Assert.Equal("SplashScene", Application.loadedLevelName);
		// On a first launch each listed track and car lock starts at 1, the locked value.
		foreach (string key in new[] { "isTrack2Locked", "isTrack3Locked", "isTrack4Locked", "isCar2Locked", "isCar3Locked" })
			Assert.Equal(1, PlayerPrefs.GetInt(key));
		AudioSource music = Script<AudioSource>("AudioListener");
		Assert.True(music.isPlaying && music.loop && !music.mute);
	}

	[Fact]
	public void LaterLaunchKeepsWhatWasBoughtAndResetsThePerLaunchKeys()
	{
		ToMainMenu();
		// Writes a bought track (2) and non-default per-launch values, then relaunches in the same
		// prefs folder; the purchase must survive while Control goes back to 1 and SelectedTrack
		// to 0.
		Set("isTrack2Locked", 2);
		Set("Control", 2);
		Set("SelectedTrack", 3);
		Launch();
		Frames(1);
		Assert.Equal(2, PlayerPrefs.GetInt("isTrack2Locked"));
		Assert.Equal(1, PlayerPrefs.GetInt("Control"));
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedTrack"));
	}

	[Fact]
	public void MainMenuShowsTheBalanceAndOpensEachScreen()
	{
		ToMainMenu();
		PlayerPrefs.SetFloat("VartualAmount", 1234);
		Frames(1);
		Assert.True(Shows("1,234 coins"));
		// Cleared first so that only the More Coins tap below can make it true.
		TapjoyPlugin.offersShown = false;
		Tap("480/480_more_coins");
		Assert.True(TapjoyPlugin.offersShown);

		Tap("480/480_help");
		Assert.True(Shows("480/480_helpwindow"));
		// The help window takes the tap: the game button under it must not leave SplashScene, and
		// Escape then closes the window.
		Tap("480/480_game");
		Assert.Equal("SplashScene", Application.loadedLevelName);
		Host.Key(KeyCode.Escape);
		Frames(2);
		Assert.False(Shows("480/480_helpwindow"));

		// Checked after a single frame, while the Loading... label is still drawn.
		Tap("480/480_game", frames: 1);
		Assert.True(Shows("Loading..."));
		Assert.Equal("CarOptionsScene", Application.loadedLevelName);
		Frames(1);
		// Starts in CarOptionsScene; each pass goes back to the menu and opens the next screen, so
		// the back buttons of the car, sound and control screens are checked as well.
		foreach (var (button, scene) in new[] { ("480/480_music", "SoundOptionsScene"), ("480/480_settings", "ControlOptionsScene"), ("480/480_inapp", "PurchaseScene") })
		{
			Tap("480/480_back");
			Assert.Equal("SplashScene", Application.loadedLevelName);
			Tap(button);
			Assert.Equal(scene, Application.loadedLevelName);
		}
	}

	[Fact]
	public void SoundAndEffectsTogglesAreStoredAndKeptAtTheNextLaunch()
	{
		ToMainMenu();
		Tap("480/480_music");
		// Tap matches by content, so once Sound is off its button no longer reads 480_on and the
		// same index 0 reaches the effects toggle.
		Tap("480/480_on", 0);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.True(Script<AudioSource>("AudioListener").mute);
		Tap("480/480_on", 0);
		Assert.Equal(0, PlayerPrefs.GetInt("Effect"));
		Tap("480/480_back");
		Assert.Equal("SplashScene", Application.loadedLevelName);

		ToMainMenu();
		Assert.True(Script<AudioSource>("AudioListener").mute);
		Tap("480/480_music");
		// Two off buttons after a fresh launch show that Sound and Effect were both kept at 0.
		Assert.Equal(2, GUI.lastFrame.Count(e => e.content == "480/480_off"));
	}

	[Fact]
	public void ControlOptionsSetControlsOpponentAndSensitivity()
	{
		// At 1024 by 768 the controls use the 1024 asset prefix; the later 480 launch checks that
		// opening and leaving the settings screen again keeps the stored sensitivity.
		ToMainMenu(1024, 768);
		Tap("1024/1024_settings");
		Tap("1024/1024_accelerometer");
		Assert.Equal(2, PlayerPrefs.GetInt("Control"));
		Assert.True(Shows("1024/1024_joystick"));
		Tap("1024/1024_on");
		Assert.Equal(0, PlayerPrefs.GetInt("Opponent"));
		// The slider is found by its 0.50 label and tapped a fifth of the way along; the test
		// expects 80 to be stored for that point.
		Rect slider = Element("0.50").rect;
		Host.Tap(slider.x + slider.width * 0.2f, slider.y + 5);
		Frames(2);
		Assert.Equal(80, PlayerPrefs.GetInt("SensitivityOffset"));
		Tap("1024/1024_back");
		Assert.Equal("SplashScene", Application.loadedLevelName);
		Assert.Equal(80, PlayerPrefs.GetInt("SensitivityOffset"));
		ToMainMenu();
		Tap("480/480_settings");
		Tap("480/480_back");
		Assert.Equal(80, PlayerPrefs.GetInt("SensitivityOffset"));
	}

	[Fact]
	public void StoreAnswersUnpaidAndTheMessageWindowCloses()
	{
		ToMainMenu();
		Tap("480/480_inapp");
		// The trailing space is part of the button text; after one frame the Please Wait... state
		// shows, and the unpaid answer appears on the next frame.
		Tap("Bronze Pack : 4000 coins ", frames: 1);
		Assert.True(Shows("Please Wait..."));
		Frames(1);
		Assert.True(Shows("The purchase did not go through.\nNo payment was taken."));
		Assert.Equal(0f, PlayerPrefs.GetFloat("VartualAmount"));
		Tap("okay");
		// An unpaid Remove AD leaves IsAdsRemoved at 0 and the button still on screen.
		Tap("Remove AD");
		Tap("okay");
		Assert.Equal(0, PlayerPrefs.GetInt("IsAdsRemoved"));
		Assert.True(Shows("Remove AD"));
		Tap("back");
		Assert.Equal("SplashScene", Application.loadedLevelName);
	}

	[Fact]
	public void PaidAnswerAddsThePackOrRemovesTheAds()
	{
		ToMainMenu();
		Tap("480/480_inapp");
		// Called before each purchase that should succeed, which is why it is repeated before
		// Remove AD.
		AppStoreBinding.AnswerNextPaid();
		Tap("Bronze Pack : 4000 coins ");
		Assert.True(Shows("4000 coins have been\nadded to your account."));
		Assert.Equal(4000f, PlayerPrefs.GetFloat("VartualAmount"));
		Tap("okay");
		AppStoreBinding.AnswerNextPaid();
		Tap("Remove AD");
		Tap("okay");
		Assert.Equal(1, PlayerPrefs.GetInt("IsAdsRemoved"));
		Assert.False(Shows("Remove AD"));
	}

	[Fact]
	public void CarScreenBuysALockedCarAndANitroWithCoinsThenSelects()
	{
		ToMainMenu();
		// Of 20500 coins, 500 go on the nitro and 15000 on the car, leaving the 5000 checked
		// later.
		PlayerPrefs.SetFloat("VartualAmount", 20500);
		Tap("480/480_game");
		Tap("480/CarScreen/nitro1");
		Assert.True(Shows("You currently have no extra Nitro(s). \n Do you want to buy Nitro for 500 coins?"));
		Tap("480/480_buy_now");
		Assert.Equal(1, PlayerPrefs.GetInt("NitroCount"));
		Tap("480/480_nextbutton");
		Assert.True(Shows("ferrari_locked"));
		Tap("480/480_select_car");
		Assert.True(Shows("Do you want to buy this car\nworth 15000 coins? "));
		Tap("480/480_buy_now");
		// The lock key moves from 1 to 2 and the car is then drawn in colour; selecting it stores
		// index 1 for the second car.
		Assert.Equal(2, PlayerPrefs.GetInt("isCar2Locked"));
		Assert.Equal(5000f, PlayerPrefs.GetFloat("VartualAmount"));
		Assert.True(Shows("ferrari_blue"));
		Tap("480/480_select_car");
		Assert.Equal("TrackOptionsScene", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
	}

	[Fact]
	public void OutOfCoinsPopupLeadsToThePurchaseScreen()
	{
		// Fresh prefs hold no coins, so choosing the locked second car brings up the out-of-coins
		// popup instead of the purchase prompt.
		ToMainMenu();
		Tap("480/480_game");
		Tap("480/480_nextbutton");
		Tap("480/480_select_car");
		Assert.True(Shows("You do not have enough coins.\nDo you want to buy coins?"));
		Tap("480/480_buy_now");
		Assert.Equal("PurchaseScene", Application.loadedLevelName);
	}

	[Fact]
	public void TrackScreenBuysALockedTrackAndSelectsIt()
	{
		ToMainMenu();
		// 7000 minus the 6000 track price leaves 1000; the second track is stored as index 1 in
		// SelectedTrack.
		PlayerPrefs.SetFloat("VartualAmount", 7000);
		Tap("480/480_game");
		Tap("480/480_select_car");
		Tap("480/480_nextbutton");
		Assert.True(Shows("480/Track/track2_locked"));
		Tap("480/480_buy_now");
		Assert.True(Shows("Do you want to buy this Track worth\n 6000 coins? "));
		Tap("480/480_buy_now");
		Assert.Equal(2, PlayerPrefs.GetInt("isTrack2Locked"));
		Assert.Equal(1000f, PlayerPrefs.GetFloat("VartualAmount"));
		Assert.True(Shows("480/Track/track2"));
		Tap("480/480_select_track");
		Assert.Equal("BackgroundOptionsScene", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedTrack"));
	}

	[Fact]
	public void BackgroundScreenBrowsesAndStartsTheRace()
	{
		ToMainMenu();
		Tap("480/480_game");
		Tap("480/480_select_car");
		Tap("480/480_select_track");
		// Next moves from the first background to bg2, stored as index 1; the menu music volume
		// drops to 0 in GameScene, and the skybox is named after one more frame.
		Tap("480/480_nextbutton");
		Assert.True(Shows("480/Background/bg2"));
		Tap("480/480_start_race");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedBackground"));
		Assert.Equal(0f, Script<AudioSource>("AudioListener").volume);
		Frames(1);
		Assert.Equal("sky 2", RenderSettings.skybox.name);
	}
}
