using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time, each from a fresh Host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	// Starts the game as the player does; the promo list isn't there unless a test makes it.
	static void Start(string promoListUrl = "file:///nowhere/promolist.xml")
	{
		Host.Reset();
		Scenes.Register(promoListUrl);
		Host.Load(0);
		// One frame starts the menu's behaviours and draws its first GUI.
		Host.Frame();
	}

	static void Level(int index)
	{
		Start();
		Utility.instance.LoadLevel(index);
		// Two frames give the level time to load and draw its first GUI.
		Frames(2);
	}

	static void Frames(int count)
	{
		for(int i = 0; i < count; i++)
			Host.Frame();
	}

	static Drawn Shown(string kind, string text)
	{
		// The last match in the latest frame's drawing, or null when that frame drew none.
		return Host.Drawn.LastOrDefault(d => d.Kind == kind && d.Text == text);
	}

	static void Click(string text)
	{
		Host.Click(text);
		Frames(2);
	}

	static void ClickTexture(string name)
	{
		// Clicks the middle of the last texture drawn with that name, for controls drawn as
		// images.
		var r = Shown("Texture", name).Rect;
		Host.Click(r.x + r.width / 2, r.y + r.height / 2);
		Frames(2);
	}

	static void Escape()
	{
		Host.Press(KeyCode.Escape);
		Frames(2);
	}

	static int Count(string line)
	{
		return Host.Log.Count(l => l == line);
	}

	// Collects every coin, then waits out the interstitial that follows.
	static void ClearLevel()
	{
		for(int i = 0; i < 3; i++)
			GameObject.Find("GameManager").SendMessage("AddCoin");
		// 102 frames at 0.05 s are 5.1 s of real time.
		Frames(102);
	}

	/// <summary>
	/// Stands in for the camera rig and the ball, recording each message it gets; Host.Call finds
	/// these private methods by name.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public List<object> got = new List<object>();
		void SetDeltaMouseX(float x) { got.Add(x); }
		void Click() { got.Add("Click"); }
	}

	[Fact]
	public void MainMenuDrawsItsButtonsAndMakesOneMusicThatSurvives()
	{
		Start();
		Assert.NotNull(Shown("Texture", "Logo"));
		foreach(var text in new[] { "Play", "More Games", "Quit", "Credit" })
			Assert.NotNull(Shown("Button", text));
		Assert.NotNull(Shown("Texture", GameObject.Find("Menu").GetComponent<MenuMain>().gameIcon.name));
		var music = GameObject.Find("Music(Clone)");
		Assert.NotNull(music.GetComponent<AudioSource>());
		Assert.NotNull(music.GetComponent<MuteButton>());
		var utility = music.GetComponent<Utility>();
		// Going to a level and back with Escape keeps the same Music object and Utility instance.
		Utility.instance.LoadLevel(2);
		Frames(2);
		Escape();
		Assert.Same(music, GameObject.Find("Music(Clone)"));
		Assert.Same(utility, Utility.instance);
	}

	[Fact]
	public void CreditsOpenTheirLinksAndBackShowsTheMenu()
	{
		Start();
		Click("Credit");
		Assert.NotNull(Shown("Label", "Music by:"));
		Assert.True(CrossPromoOldGUI.instance.hide);
		// Button texts are matched whole, line breaks included.
		Click("Easy Lemon (60 Second) - Kevin MacLeod\nwww.incompetech.com");
		Click("Licensed under Creative Commons: \nBy Attribution 3.0");
		Assert.Contains("OpenURL http://incompetech.com", Host.Log);
		Assert.Contains("OpenURL http://creativecommons.org/licenses/by/3.0/", Host.Log);
		Click("Back");
		Assert.NotNull(Shown("Button", "Play"));
		Assert.False(CrossPromoOldGUI.instance.hide);
	}

	[Fact]
	public void LevelSelectionOpensLevelsUpToSavedProgress()
	{
		Start();
		PlayerPrefs.SetInt("level", 3);
		Click("Play");
		Assert.Contains("Android: com.unity3d.player.UnityPlayer.currentActivity.startGame()", Host.Log);
		Assert.Null(GameObject.Find("Menu").GetComponent<MenuMain>());
		for(int i = 1; i <= 4; i++)
			Assert.True(Shown("Button", "" + i).Enabled);
		Assert.Null(Shown("Button", "5"));
		// Progress 3 opens levels 1 to 4; the other six of the ten are drawn as blank, disabled
		// buttons.
		Assert.Equal(6, Host.Drawn.Count(d => d.Kind == "Button" && d.Text == "" && !d.Enabled));
		Click("Back");
		Assert.NotNull(GameObject.Find("Menu").GetComponent<MenuMain>());
	}

	[Fact]
	public void LevelButtonLoadsTheLevelBehindTheOverlay()
	{
		Start();
		Click("Play");
		// Only one frame runs here, so the last drawing is the loading overlay while Level 1 is
		// already built behind it.
		Host.Click("1");
		Host.Frame();
		Assert.NotNull(Shown("Texture", "Loading"));
		Assert.Equal("Level 1", Host.SceneName);
		Assert.Equal(1, Count("interstitial requested"));
		// Escape from the level goes back to the menu without requesting another interstitial.
		Escape();
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Count("interstitial requested"));
	}

	[Fact]
	public void LevelCountsTimeDownAndDrawsTheInGameMenu()
	{
		Level(2);
		var manager = DGameManager.instance;
		float start = manager.time;
		Frames(10);
		// Ten frames of 0.05 s take 0.5 s off the clock; with timeScale 0, deltaTime is 0 and the
		// clock stands still.
		Assert.Equal(start - 0.5f, manager.time, 3);
		Time.timeScale = 0;
		Frames(10);
		Assert.Equal(start - 0.5f, manager.time, 3);
		Time.timeScale = 1;
		manager.SendMessage("SetShotsLeft", 3);
		Host.Frame();
		Assert.NotNull(Shown("Label", "Shots left: 3"));
		Assert.NotNull(Shown("Button", "More Games"));
		// 125.7 s shows as 2:05: whole seconds only, and 125 = 2 × 60 + 5.
		manager.time = 125.7f;
		Assert.Equal("2:05", manager.FormatedTime());
		ClickTexture("Reload");
		Assert.NotSame(manager, DGameManager.instance);
		Assert.Equal(2, Application.loadedLevel);
		Frames(25);
		Assert.Contains("interstitial shown", Host.Log);
	}

	[Fact]
	public void LastCoinClearsTheLevelAndKeepsTheHighestProgress()
	{
		Level(2);
		var manager = GameObject.Find("GameManager");
		for(int i = 0; i < 3; i++)
			manager.SendMessage("AddCoin");
		Assert.Equal(3, Count("PlayOneShot CoinPickUp"));
		Assert.NotNull(manager.GetComponent<MenuCleared>());
		Assert.NotNull(GameObject.Find("CrossPromo(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Assert.False(manager.GetComponent<MenuIngame>().enabled);
		Assert.Contains("SendMessage DisableCarScript has no receiver!", Host.Log);
		Frames(25);
		Assert.Contains("interstitial shown", Host.Log);
		Assert.Null(GameObject.Find("MobileControls"));
		// Clearing level 1 after level 2 leaves the saved progress at 2; only a higher level
		// raises it.
		Utility.instance.LoadLevel(1);
		Frames(2);
		ClearLevel();
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void TimeUpEndsTheGameOnceAndRetryReloads()
	{
		Level(2);
		// With 0.1 s left and 0.25 s of frames to run, the clock must stop at 0 rather than go
		// negative.
		DGameManager.instance.time = 0.1f;
		Frames(5);
		Assert.Equal(0, DGameManager.instance.time);
		Assert.Equal("0:00", DGameManager.instance.FormatedTime());
		DGameManager.instance.LevelCleared();
		Assert.Null(GameObject.Find("GameManager").GetComponent<MenuCleared>());
		Frames(102);
		Assert.Equal(1, Count("interstitial shown"));
		Assert.NotNull(Shown("Label", "Game Over!"));
		Assert.NotNull(Shown("Button", "Main Menu"));
		Assert.NotNull(Shown("Button", "More Games"));
		Click("Retry");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(DGameManager.instance.playing);
	}

	[Fact]
	public void ClearedMenuLeadsToTheNextLevelAndTheMainMenu()
	{
		Level(2);
		ClearLevel();
		Assert.NotNull(Shown("Label", "Cleared Level 2"));
		Click("Next Level");
		Assert.Equal(3, Application.loadedLevel);
		ClearLevel();
		Click("Main Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ClearingTheLastLevelOffersNoNextLevel()
	{
		Level(10);
		ClearLevel();
		Assert.NotNull(Shown("Label", "Cleared All Levels"));
		Assert.Null(Shown("Button", "Next Level"));
		Assert.NotNull(Shown("Button", "Main Menu"));
	}

	[Fact]
	public void InterstitialFreezesTheGameForFiveSecondsOrUntilFocus()
	{
		Level(2);
		Utility.instance.Interstitial();
		// 97 frames are 4.85 s and the game is still frozen; four more bring it to 5.05 s and end
		// the freeze.
		Frames(97);
		Assert.Equal(1, Count("interstitial shown"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("Button", "More Games").Enabled);
		Frames(4);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Count("interstitial destroyed"));
		Utility.instance.Interstitial();
		Host.Frame();
		int loads = Count("interstitial requested");
		// Focus ends the freeze early, destroying the ad and requesting the next one.
		Host.Focus(true);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, Count("interstitial destroyed"));
		Assert.Equal(loads + 1, Count("interstitial requested"));
	}

	[Fact]
	public void ControlsScreenPausesLevelOneUntilStart()
	{
		Level(1);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Shown("Label", "Controls:"));
		Assert.NotNull(Shown("Texture", "ControlsLeft"));
		Assert.NotNull(Shown("Texture", "ControlsRight"));
		Click("Start");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("Controls").GetComponent<MenuControls>());
	}

	[Fact]
	public void SpeakerButtonMutesAndUnmutesTheMusic()
	{
		Start();
		var music = GameObject.Find("Music(Clone)").GetComponent<AudioSource>();
		ClickTexture("Sound");
		Assert.Equal(0, music.volume);
		ClickTexture("NoSound");
		Assert.Equal(0.4f, music.volume);
		Assert.NotNull(Shown("Texture", "Sound"));
		Utility.instance.loading = true;
		Host.Frame();
		Assert.Null(Shown("Texture", "Sound"));
	}

	[Fact]
	public void EscapeGoesToTheMainMenuThenQuits()
	{
		Level(2);
		Escape();
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(Host.QuitAsked);
		Escape();
		Assert.True(Host.QuitAsked);
		// -1 is SleepTimeout.NeverSleep.
		Assert.Equal(-1, Screen.sleepTimeout);
	}

	[Fact]
	public void StoreButtonsOpenTheirPages()
	{
		Start();
		var menu = GameObject.Find("Menu").GetComponent<MenuMain>();
		Click("More Games");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", Host.Log);
		ClickTexture(menu.gameIcon.name);
		Assert.StartsWith("market://", menu.gameLink);
		Assert.Contains("OpenURL " + menu.gameLink, Host.Log);
		// A click stays pending until the frame ends, so the direct PlayStoreButton call below
		// sees it at 5,5, inside its rectangle.
		Host.Click(5, 5);
		menu.PlayStoreButton(new Rect(0, 0, 10, 10));
		Assert.Contains("OpenURL " + menu.playStoreLink, Host.Log);
		Click("Quit");
		Assert.True(Host.QuitAsked);
	}

	[Fact]
	public void CrossPromoShowsOneDownloadedGameAndOpensItsLink()
	{
		var dir = Directory.CreateTempSubdirectory().FullName;
		var games = "";
		for(int i = 1; i <= 3; i++)
		{
			File.WriteAllText(Path.Combine(dir, "thumb" + i + ".png"), "");
			games += $"<game id=\"{i}\"><promoText>Game {i}</promoText><thumbURL>file://{dir}/thumb{i}.png</thumbURL><Link>market://game{i}</Link></game>";
		}
		File.WriteAllText(Path.Combine(dir, "promolist.xml"), "<games>" + games + "</games>");
		Start("file://" + dir + "/promolist.xml");
		Frames(3);
		// One of the three games is picked; "Game 2" gives the id "2".
		var id = Host.Drawn.Last(d => d.Kind == "Label" && d.Text.StartsWith("Game ")).Text.Substring(5);
		Assert.NotNull(Shown("Texture", "thumb" + id));
		var panel = Shown("Texture", "PromoBackground").Rect;
		// A point 5 px inside the panel's corner counts as a click on the promo.
		Host.Click(panel.x + 5, panel.y + 5);
		Frames(2);
		Assert.Contains("OpenURL market://game" + id, Host.Log);
		CrossPromoOldGUI.instance.hide = true;
		Host.Frame();
		Assert.Null(Shown("Texture", "PromoBackground"));
		CrossPromoOldGUI.instance.hide = false;
		Utility.instance.loading = true;
		Host.Frame();
		Assert.Null(Shown("Texture", "PromoBackground"));
	}

	[Fact]
	public void TouchSquaresSteerAndShowTheirArrows()
	{
		Level(2);
		var leftRight = GameObject.Find("MobileControls").GetComponent<LeftRight>();
		var upDown = GameObject.Find("MobileControls").GetComponent<UpDown>();
		// Left and right squares: x is 0.05 × 1000 = 50 and width is 0.1 × 1000 = 100, with the
		// right square 200 px further along.
		Assert.Equal(new Rect(50, 400, 100, 100), Shown("Texture", "ArrowLeft").Rect);
		Assert.Equal(new Rect(250, 400, 100, 100), Shown("Texture", "ArrowRight").Rect);
		Assert.Equal(new Rect(850, 300, 100, 100), Shown("Texture", "ArrowUp").Rect);
		Assert.Equal(new Rect(850, 500, 100, 100), Shown("Texture", "ArrowDown").Rect);
		// Touches are screen pixels with y up. So 100,150 is GUI 100,450, inside ArrowLeft's
		// square; 900,250 is GUI 900,350, inside ArrowUp; and 900,50 is GUI 900,550, inside
		// ArrowDown.
		Host.Touch(100, 150, 1);
		Host.Frame();
		Assert.Equal(-1, leftRight.input);
		Host.Touch(300, 150, 1);
		Host.Frame();
		Assert.Equal(1, leftRight.input);
		Host.Touch(900, 250, 1);
		Host.Frame();
		Assert.Equal(1, upDown.input);
		Assert.Equal(0, leftRight.input);
		Host.Touch(900, 50, 1);
		Host.Frame();
		Assert.Equal(-1, upDown.input);
		Time.timeScale = 0;
		Host.Frame();
		Assert.Equal(0, upDown.input);
		Assert.Null(Shown("Texture", "ArrowUp"));
	}

	[Fact]
	public void JoystickSendsItsXToTheCameraAfterSetup()
	{
		Level(2);
		var camera = GameObject.Find("CamControl(Clone)").AddComponent<Receiver>();
		// Nothing reaches the camera until MobileControls gets Setup; after that, each of two
		// frames sends the joystick's x.
		Host.Touch(550, 130, 0);
		Host.Frame();
		Assert.Empty(camera.got);
		GameObject.Find("MobileControls").SendMessage("Setup");
		Frames(2);
		Assert.Equal(new List<object> { 0.5f, 0.5f }, camera.got);
	}

	[Fact]
	public void JoystickTapShootsOncePerTap()
	{
		Level(2);
		var ball = GameObject.Find("ball(Clone)").AddComponent<Receiver>();
		GameObject.Find("MobileControls").SendMessage("Setup");
		// 500,130 is the zone's centre, position 0,0. Holding one tap for three frames must fire
		// once, and a release followed by a new tap fires again.
		Host.Touch(500, 130, 1);
		Frames(3);
		Assert.Single(ball.got);
		Host.Release();
		Host.Frame();
		Host.Touch(500, 130, 1);
		Host.Frame();
		Assert.Equal(2, ball.got.Count);
	}

	[Fact]
	public void CameraFollowsTheCarFromBehindAndAbove()
	{
		Level(2);
		var car = GameObject.Find("Car").transform;
		var camera = GameObject.Find("Camera").transform;
		Assert.Same(car, camera.GetComponent<SmoothFollow>().target);
		Assert.Same(car, camera.parent);
		Host.Frame();
		Assert.Null(camera.parent);
		// At yaw 90 the car faces +x, so behind it is -x: after 200 frames (10 s) of smoothing,
		// the camera settles 10 back at x 0 and 5 up.
		car.position = new Vector3(10, 0, 20);
		car.eulerAngles = new Vector3(0, 90, 0);
		Frames(200);
		Assert.Equal(0, camera.position.x, 3);
		Assert.Equal(5, camera.position.y, 3);
		Assert.Equal(20, camera.position.z, 3);
		Assert.Equal(90, camera.eulerAngles.y, 3);
		Assert.True(camera.eulerAngles.x > 0);
	}

	[Fact]
	public void TextureScrollsWithGameTime()
	{
		Level(2);
		Frames(10);
		var offset = GameObject.Find("Ground").GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		Assert.True(offset.y > 0);
		Assert.Equal(Time.time, offset.y, 4);
	}

	[Fact]
	public void MenuHandlerAddsAndRemovesMenus()
	{
		Level(2);
		var manager = GameObject.Find("GameManager");
		// The handler's messages add and remove menu components on the GameManager itself.
		manager.SendMessage("AddMenuCleared");
		manager.SendMessage("AddMenuGameOver");
		manager.SendMessage("RemoveMenuIngame");
		Assert.NotNull(manager.GetComponent<MenuCleared>());
		Assert.NotNull(manager.GetComponent<MenuGameOver>());
		Assert.Null(manager.GetComponent<MenuIngame>());
		manager.SendMessage("AddMenuIngame");
		Assert.NotNull(manager.GetComponent<MenuIngame>());
	}

	[Fact]
	public void BannerIsLoadedShownHiddenAndDestroyed()
	{
		Start();
		var music = GameObject.Find("Music(Clone)");
		// The ShowBanner sent after DestroyBanner logs nothing, so only four banner lines appear.
		foreach(var message in new[] { "LoadBanner", "ShowBanner", "HideBanner", "DestroyBanner", "ShowBanner" })
			music.SendMessage(message);
		Assert.Equal(new[] { "banner Top loaded", "banner Top shown", "banner Top hidden", "banner Top destroyed" }, Host.Log.Where(l => l.StartsWith("banner")));
	}

	[Fact]
	public void AmazonBuildHasNoMoreGamesFreeGameNorCrossPromo()
	{
		Start();
		var music = GameObject.Find("Music(Clone)");
		// Both flags are set after the menu scene has started and before the level is loaded.
		music.GetComponent<MuteButton>().amazonAppStore = true;
		music.GetComponent<Utility>().amazon = true;
		Utility.instance.LoadLevel(2);
		Frames(2);
		Assert.Null(Shown("Button", "More Games"));
		ClearLevel();
		Assert.NotNull(Shown("Label", "Cleared Level 2"));
		Assert.Null(GameObject.Find("CrossPromo(Clone)"));
		Assert.Null(Shown("Button", "More Games"));
		Assert.Null(Shown("Texture", GameObject.Find("GameManager").GetComponent<MenuCleared>().gameIcon.name));
	}
}
