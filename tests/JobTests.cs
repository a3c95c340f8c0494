/*
 * Runs whole play-throughs through the player's clicks, drags and waits. Each test then checks the
 * log that the GameTest base collects, along with scene types, camera positions, coin totals and
 * object activity. Every test starts from a freshly built example scene with English-Sephardi
 * narration, so Said looks in the English-Sephardi folders. The waits give the scene's scheduled
 * narration, fades and camera tweens time to run before the asserts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : GameTest {

	/// <summary>
	/// Assumes the main menu is already open. Each tap is followed by a 1.2 s wait before the next
	/// step.
	/// </summary>
	void ChooseLanguage(string button) {
		player.Click("language");
		player.Wait(1.2f);
		player.Click(button);
		player.Wait(1.2f);
	}

	[Fact]
	public void MainMenuOpensSetsTheLanguageOpensTheGuideAndCloses() {
		// The start swappable's _MainTex follows the language: the Hebrew texture for Hebrew and
		// the English one for Sephardi.
		MainMenuScript menu = info.MainGameObjects.MainMenu.GetComponent<MainMenuScript>();
		MainMenuScript.MainMenuSwappable start = menu.swappables[0];
		player.Click("openclose");
		player.Wait(1.2f);
		ChooseLanguage("language-hebrew");
		Assert.Equal(MainNav.LANGUAGE_HEBREW, MainNav.currentLanguage);
		Assert.Same(start.Hebrew, start.gameObject.renderer.sharedMaterial.GetTexture("_MainTex"));
		ChooseLanguage("language-sefardi");
		Assert.Equal(MainNav.LANGUAGE_ENGLISH_SEFARDI, MainNav.currentLanguage);
		Assert.Same(start.English, start.gameObject.renderer.sharedMaterial.GetTexture("_MainTex"));
		ChooseLanguage("language-ashkenazi");
		Assert.Equal(MainNav.LANGUAGE_ENGLISH_ASHKENAZI, MainNav.currentLanguage);
		player.Click("parents");
		player.Click("openclose");
		player.Wait(1.2f);
		Assert.True(Played("Effects/game-menu-open1") && Played("Effects/game-menu-close1"));
		// Each analytics event line ends in two spaces and -1, so there is an empty field before
		// the value. Choosing Sephardi logs an event here because Hebrew was chosen in between.
		Assert.True(Logged("Analytics event: LanguageChange english-sephardi  -1") && Logged("Analytics event: LanguageChange english-ashkenazi  -1"));
		Assert.True(Logged("Analytics screen: parents") && Logged("OpenURL http://www.maker.example/parents-guide/"));
		// Closing the menu deactivates every one of its buttons.
		Assert.All(menu.buttons, button => Assert.False(button.gameObject.activeSelf));
	}

	/// <summary>
	/// The three dates fall before Chanukah, on its second day and after it (compare the
	/// day-of-Chanukah cases in RuleTests). Each date selects its own intro clip, and scene 1's
	/// clip 1 follows in every case.
	/// </summary>
	[Theory]
	[InlineData(2026, 10, 1, "1a")]
	[InlineData(2026, 12, 6, "1b")]
	[InlineData(2027, 1, 1, "1c")]
	public void StartFadesIntoTheIntroChosenByTheDateThenTheSpinner(int year, int month, int day, string clip) {
		SetDate(year, month, day);
		player.Click("StartButton");
		player.Wait(10);
		Assert.True(Said(1, clip) && Said(1, "1"));
		Assert.True(Logged("GATE: 2") && Logged("GATE: 1"));
		Assert.IsType<Scene2Nav>(nav.currentScene);
	}

	[Fact]
	public void TheSpinnerTurnsToATappedSliceGoesBackToSpinningAndSpinsToARandomDay() {
		// The wheel is clicked before Slice5, so the tap chooses day 5, narrated as 6a-5. Clicking
		// the wheel again replays prompt 5. SpinIt then picks a random day, which is read back
		// from navInfo for the assert.
		StartScene(2, 0);
		player.Wait(2.1f);
		player.Click("Wheel");
		player.Click("Slice5");
		player.Wait(4.5f);
		Assert.True(Logged("Analytics event: SpinnerChoose TAP 5 -1") && Said(2, "6a-5"));
		Assert.Equal(5, info.currentDayOfChanukah);
		player.Click("Wheel");
		Assert.True(Said(2, "5"));
		player.Wait(2.1f);
		player.Click("SpinnerSpinIt");
		player.Wait(6);
		int day = info.currentDayOfChanukah;
		Assert.True(Logged("Analytics event: SpinnerChoose random-button " + day + " -1") && Said(2, "6a-" + day));
	}

	[Fact]
	public void OnADayOfChanukahTheSpinnerShowsThatDay() {
		SetDate(2026, 12, 6);
		StartScene(2, info.currentDayOfChanukah);
		player.Wait(1.2f);
		Assert.True(Said(2, "1a-2"));
		// On day 2 the wheel is turned to 288.17 degrees about y, checked to two decimal places,
		// and the spin button is hidden.
		Assert.Equal(288.17f, info.MainScripts.spinnerWheel.transform.localEulerAngles.y, 2);
		Assert.False(info.MainGameObjects.SpinnerSpinIt.activeSelf);
	}

	[Fact]
	public void TheDreidelLandsOnAColourTheCameraFollowsAndTheGhostCandleTakesIt() {
		// The camera is above the dreidel 3.3 s after the tap. Three seconds later the landed
		// colour has been narrated in scenes 3 and 4, and the first menorah candle shows as a
		// ghost in that colour with the camera on the closeup.
		StartScene(2, 2);
		player.Wait(2.5f);
		player.Click("Dreidel");
		player.Wait(3.3f);
		Assert.Equal(Camera.cameraPositions.DreidelAbove.position, Camera.transform.position);
		player.Wait(3);
		ColorOption colour = info.currentColorToPlace;
		Assert.True(Logged("DROPPING DREIDEL") && Said(3, "8-" + colour.id) && Said(4, "9-" + colour.id));
		MenorahCandle ghost = info.MainScripts.menorahCandles[0];
		Assert.True(ghost.renderer.enabled);
		Assert.Same(ghost.ghostMaterial, ghost.renderer.sharedMaterial);
		Assert.Equal(colour.color, ghost.renderer.sharedMaterial.color);
		Assert.Equal(Camera.cameraPositions.Closeup.position, Camera.transform.position);
		// Tapping the spinner slices at this point plays clip 42 from Scene11.
		player.Click("SpinnerSlices");
		Assert.True(Played("Scene11/English-Sephardi/42"));
	}

	[Fact]
	public void CandlesOfTheRightColourArePlacedWithCoinsUntilTheDayIsDone() {
		ToCandles(2);
		string right = info.currentColorToPlace.id;
		// wrong = k % 4 + 1 is the next candle round the four, so it never equals k: k = 2 gives 3
		// and k = 4 gives 1.
		int k = RightCandle(), wrong = k % 4 + 1;
		// A tap rather than a drag only plays the colour's hint from Scene10.
		player.Click("UserCandle" + k);
		Assert.True(Played("Scene10/English-Sephardi/8-" + right));
		player.Wait(1.2f);
		// Dropping the wrong colour on the ghost plays a wrong-answer clip, names the dropped
		// colour, asks for the right one and adds no coin.
		player.Drag("UserCandle" + wrong, "MenorahCandle1");
		player.Wait(3.5f);
		Assert.Contains(Lines(), l => l.StartsWith("Playing Voiceover/Scene04/English-Sephardi/10-wrong-"));
		Assert.True(Said(4, "10-" + ColourId(wrong)) && Said(4, "11-" + right));
		Assert.Equal(0, CoinHolderScript.currentTotal);
		// The right colour gives the ghost its regular material and adds one coin at once, with no
		// wait.
		player.Drag("UserCandle" + k, "MenorahCandle1");
		MenorahCandle first = info.MainScripts.menorahCandles[0];
		Assert.Same(first.regularMaterial, first.renderer.sharedMaterial);
		Assert.Equal(1, CoinHolderScript.currentTotal);
		// The second candle finishes day 2: 14a-2 plays and the total reaches 5, so finishing adds
		// four coins to the first one. The game then moves to scene 3.
		player.Wait(6);
		player.Click("Dreidel");
		player.Wait(6);
		player.Drag("UserCandle" + RightCandle(), "MenorahCandle2");
		player.Wait(3);
		Assert.True(Said(4, "14a-2"));
		Assert.Equal(5, CoinHolderScript.currentTotal);
		Assert.IsType<Scene3Nav>(nav.currentScene);
	}

	[Fact]
	public void ATappedCandleGetsTheHintAndTheTappedShamashLightsWithTheParentsWarning() {
		StartScene(3, 2);
		player.Wait(3);
		// Tapping a candle before the shamash is lit gives hint 16.
		player.Click("MenorahCandle3");
		Assert.True(Said(5, "16"));
		player.Wait(1.2f);
		player.Click("ShamashOnMenorah");
		GameObject fire = info.MainScripts.shamashMenorah.fire;
		Assert.True(fire.activeSelf);
		Assert.True(Played("Effects/light-candle") && Said(8, "26"));
		// The lit shamash flickers: its light's intensity differs between two frames but stays
		// within 0.8 to 1.2.
		player.Frame(false);
		float intensity = fire.light.intensity;
		player.Frame(false);
		Assert.NotEqual(intensity, fire.light.intensity);
		Assert.InRange(fire.light.intensity, 0.8f, 1.2f);
	}

	[Fact]
	public void TheBookNarratesTheThreeBlessingsTurningPagesAndGoesBackToTheMenorah() {
		ToBook(2);
		// Tapping the book narrates clip 17 and then the three blessings 18, 220 and 221, ending
		// on page 14. Back returns to the menorah with 25-light and hides the book, and a candle
		// tap then plays 27.
		player.Click("BookInHand");
		player.Wait(6);
		Assert.True(Said(6, "17") && Said(12, "18") && Said(12, "220") && Said(12, "221"));
		Assert.Equal(14, Book().GetPage());
		Assert.True(Logged("Analytics screen: brachot") && Logged("Analytics event: BrachaOrShamash bracha  -1"));
		player.Click("BackButton");
		player.Wait(3);
		Assert.True(Said(8, "25-light"));
		Assert.False(info.MainGameObjects.BookContainer.activeSelf);
		Assert.True(info.MainGameObjects.Menorah.activeSelf);
		player.Click("MenorahCandle1");
		Assert.True(Said(8, "27"));
	}

	[Fact]
	public void TheShamashSkipsTheBookAndLightsEachCandleFromTheNewest() {
		ToBook(2);
		// Dragging the shamash straight to candle 2, the newest for day 2, skips the book and
		// lights only that candle for one coin. The second drag starts from ShamashInteractive;
		// lighting candle 1 with it brings the total to 5 and moves to scene 4.
		player.Drag("ShamashOnMenorah", "MenorahCandle2");
		MenorahCandle[] candles = info.MainScripts.menorahCandles;
		Assert.True(Logged("Analytics event: BrachaOrShamash shamash  -1"));
		Assert.True(candles[1].fire.activeSelf);
		Assert.False(candles[0].fire.activeSelf);
		Assert.Equal(1, CoinHolderScript.currentTotal);
		player.Wait(2);
		player.Drag("ShamashInteractive", "MenorahCandle1");
		player.Wait(2);
		Assert.True(candles[0].fire.activeSelf);
		Assert.True(Played("Scene11/English-Sephardi/41") && Played("Scene11/English-Sephardi/42"));
		Assert.Equal(5, CoinHolderScript.currentTotal);
		Assert.IsType<Scene4Nav>(nav.currentScene);
	}

	[Fact]
	public void EachGiftBoxShowsAPresentByItsBoxAndTheLastBringsTheCelebration() {
		StartScene(4, 2);
		// Each box, tapped and then given 3.2 s, is hidden and its present is shown at the box's
		// x, checked to three decimals. The sparkles stay off until the fourth box, and the
		// presents effect plays once per box.
		for (int i = 1; i <= 4; i++) {
			Assert.False(info.MainGameObjects.EndSparkles.activeSelf);
			player.Click("GiftBox" + i);
			player.Wait(3.2f);
			GiftBoxScript box = info.MainScripts.gifts.gifts[i - 1];
			Assert.False(box.gameObject.activeSelf);
			Assert.True(box.present.activeSelf);
			Assert.Equal(box.transform.position.x, box.present.transform.position.x, 3);
		}
		Assert.True(info.MainGameObjects.EndSparkles.activeSelf);
		Assert.Equal(4, Count("Playing Voiceover/Effects/PRESENTS"));
		Assert.True(Logged("Analytics screen: presents-finished") && Played("Music/sevivon-snunit"));
	}

	[Fact]
	public void TheGameMenuSpinsAgainAndGoesHome() {
		StartScene(2, 0);
		player.Wait(1);
		player.Click("spinagain");
		player.Wait(3);
		// The line appears twice: once from StartScene and once when spinagain restarts scene 2.
		Assert.Equal(2, Count("STARTING SCENE 2"));
		Assert.True(Said(2, "5") && Logged("Analytics event: GameMenuChange spinagain  -1"));
		Assert.IsType<Scene2Nav>(nav.currentScene);
		player.Click("home");
		player.Wait(3);
		Assert.True(Logged("Analytics event: GameMenuChange home  -1"));
		Assert.IsType<SceneMainMenu>(nav.currentScene);
		Assert.True(info.MainGameObjects.MainMenu.activeSelf);
		Assert.Equal(Camera.cameraPositions.Home.position, Camera.transform.position);
	}

	[Fact]
	public void TheSongbookTurnsToSongsWithVoiceOrMusicAndGoesBack() {
		// The songbook opens at the contents on page 1, with the audio toggle shown and the index
		// hidden. Song 4 goes to page 16 with its Scene12 voiceover. After AudioToggle, song 6
		// goes to page 18 and plays its Music track instead of a voiceover.
		player.Click("openclose");
		player.Wait(1.2f);
		player.Click("songs");
		player.Wait(2.5f);
		Assert.IsType<SongsNav>(nav.currentScene);
		Assert.Equal(Camera.cameraPositions.BookView.position, Camera.transform.position);
		Assert.Equal(1, Book().GetPage());
		Assert.True(info.MainScripts.book.audioToggle.activeSelf);
		Assert.False(info.MainScripts.book.indexButton.activeSelf);
		player.Click("SongButton4");
		Assert.Equal(16, Book().GetPage());
		Assert.True(Said(12, "Hanerot-Halalu") && Logged("Analytics event: SongChange haneirot  -1"));
		player.Click("IndexButton");
		Assert.Equal(1, Book().GetPage());
		player.Click("AudioToggle");
		player.Click("SongButton6");
		Assert.Equal(18, Book().GetPage());
		Assert.True(Played("Music/Sevivon-Sham"));
		player.Click("BackButton");
		player.Wait(2.5f);
		Assert.IsType<SceneMainMenu>(nav.currentScene);
	}

	[Fact]
	public void TheCreditsRollToTheirEndAndCloseToTheMainMenu() {
		player.Click("openclose");
		player.Wait(1.2f);
		player.Click("credits");
		player.Wait(0.5f);
		// Half a second after the tap, the fade colour's red channel is 0. By 7.5 s the roll has
		// finished and the credits scene is still current.
		Assert.Equal(0f, GUI.color.r);
		player.Wait(7);
		Assert.IsType<CreditsScene>(nav.currentScene);
		Assert.True(Logged("Analytics screen: credits") && Logged("Credit roll finished!"));
		player.Click("CreditsCloseButton");
		player.Wait(2.5f);
		Assert.IsType<SceneMainMenu>(nav.currentScene);
		Assert.False(info.MainGameObjects.Credits.activeSelf);
	}

	[Fact]
	public void AshkenaziNarrationFallsBackToSephardiWhereItHasNoRecording() {
		// After Chanukah, with Ashkenazi chosen, the 1c intro is played from the Sephardi folder.
		// Clips that have Ashkenazi recordings come from the Ashkenazi folder.
		SetDate(2027, 1, 1);
		player.Click("openclose");
		player.Wait(1.2f);
		ChooseLanguage("language-ashkenazi");
		player.Click("StartButton");
		player.Wait(10);
		Assert.True(Said(1, "1c") && Played("Scene01/English-Ashkenazi/1") && Played("Scene02/English-Ashkenazi/1-e"));
		Assert.True(Played("Effects/Start-game") && Played("Music/sevivon-Sham"));
	}

	[Fact]
	public void AnalyticsHitsFollowThePlayerWithTheirFixedStrings() {
		player.Click("openclose");
		player.Wait(1.2f);
		ChooseLanguage("language-hebrew");
		player.Click("StartButton");
		player.Wait(10);
		player.Click("SpinnerSpinIt");
		string[] expected = {
			"Analytics event: LanguageChange hebrew  -1",
			"Analytics screen: start",
			"Analytics screen: spinner",
			"Analytics event: SpinnerChoose random-button " + info.currentDayOfChanukah + " -1"
		};
		// Only these four analytics lines appear, in this order. The spun day is read after SpinIt
		// because it is chosen at random.
		Assert.Equal(expected, Lines().Where(l => l.StartsWith("Analytics")));
	}

	[Fact]
	public void CoinsStackUpAsCandlesAreLitAndGoAtHome() {
		// On day 1 a single drag lights the only candle. The total is then 4, with the coins 5
		// units apart in y from -12 up to 3, while the drop effect plays twice.
		ToBook(1);
		player.Drag("ShamashOnMenorah", "MenorahCandle1");
		player.Wait(2);
		GameObject[] coins = Coins();
		Assert.Equal(4, CoinHolderScript.currentTotal);
		Assert.Equal(new[] { -12f, -7f, -2f, 3f }, coins.Select(c => c.transform.position.y));
		Assert.Equal(2, Count("Playing Voiceover/Effects/Coins-drop"));
		// Going home empties the total and destroys every coin.
		player.Click("home");
		player.Wait(3);
		Assert.Equal(0, CoinHolderScript.currentTotal);
		Assert.All(coins, c => Assert.True(c == null));
	}

	[Fact]
	public void StartFadesWhiteOnceWithTheSceneChangeInTheMiddle() {
		player.Click("StartButton");
		// Half a second in, the fade is a half-opaque white: blue is 1 and alpha is between 0.4
		// and 0.6.
		player.Wait(0.5f);
		Assert.True(FadeEffect.Fading);
		Assert.Equal(1f, GUI.color.b);
		Assert.InRange(GUI.color.a, 0.4f, 0.6f);
		// The second tap starts no second fade or scene, so each of the two log lines appears
		// once.
		player.Click("StartButton");
		player.Wait(0.6f);
		// Scene 1 is current by 1.1 s, but its intro 1a only plays after 2.1 s, by which time the
		// fade is over.
		Assert.IsType<Scene1Nav>(nav.currentScene);
		Assert.False(Said(1, "1a"));
		player.Wait(1);
		Assert.True(Said(1, "1a"));
		Assert.False(FadeEffect.Fading);
		Assert.Equal(1, Count("STARTING FADE. USING GL: False"));
		Assert.Equal(1, Count("STARTING SCENE 1"));
	}

	[Fact]
	public void TheCameraTweensToTheCloseupAfterTheIntroDelay() {
		Vector3 home = Camera.cameraPositions.Home.position, closeup = Camera.cameraPositions.Closeup.position;
		player.Click("StartButton");
		player.Wait(3.5f);
		// The camera holds its home position for 3.5 s after the tap. At 5 s it is moving: nearer
		// the closeup than home, but not there yet.
		Assert.Equal(home, Camera.transform.position);
		player.Wait(1.5f);
		Vector3 now = Camera.transform.position;
		Assert.NotEqual(closeup, now);
		Assert.True(Vector3.Distance(now, closeup) < Vector3.Distance(now, home));
	}

	[Fact]
	public void MenuGameMenuAndSliceCamerasKeepTheirMarginsByAspect() {
		Transform menu = info.MainGameObjects.MainMenu.GetComponent<MainMenuScript>().menuCamera.transform;
		Transform close = GameObject.Find("CloseCamera").transform, slices = GameObject.Find("SlicesCamera").transform;
		menu.localPosition = close.localPosition = slices.localPosition = Vector3.zero;
		// One frame moves the zeroed cameras back to 0.3 times the aspect: 0.3 * 1024 / 768 = 0.4.
		// The menu and slices cameras go to the right and the close camera to the left.
		player.Frame(false);
		float x = 0.3f * 1024 / 768;
		Assert.Equal(new Vector3(x, 0, 0), menu.localPosition);
		Assert.Equal(new Vector3(-x, 0, 0), close.localPosition);
		Assert.Equal(new Vector3(x, 0, 0), slices.localPosition);
	}

	[Fact]
	public void DecorTurnsAndTheButtonAndSliderSetTheLights() {
		Transform flag = GameObject.Find("Flag").transform, windmill = GameObject.Find("Windmill").transform;
		float turned = windmill.localEulerAngles.y;
		player.Wait(1);
		// The windmill turns 1.5 degrees in one second. The dot product above 0.9999 means the
		// flag's forward points at the camera.
		Assert.Equal(turned + 1.5f, windmill.localEulerAngles.y, 2);
		Assert.True(Vector3.Dot((Camera.transform.position - flag.position).normalized, flag.rotation * Vector3.forward) > 0.9999f);
		Light sun = GameObject.Find("sun").light;
		// The button at (80, 700) is clicked twice: the sun goes to 0.1 and then to 0, and the
		// second click changes the skybox.
		player.Click(80, 700);
		Assert.Equal(0.1f, sun.intensity);
		Material night = RenderSettings.skybox;
		player.Click(80, 700);
		Assert.Equal(0f, sun.intensity);
		Assert.NotSame(night, RenderSettings.skybox);
		// Dragging the slider from x 170 to 60 sets the torch to 8 * 35 / 150 = 1.867, checked to
		// three decimals, and leaves the sun at 0.
		player.Drag(170, 703, 60, 703);
		player.Frame(false);
		Assert.Equal(8 * 35 / 150f, GameObject.Find("Torch").light.intensity, 3);
		Assert.Equal(0f, sun.intensity);
	}
}
