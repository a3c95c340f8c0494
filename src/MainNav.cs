/*
 * Runs the app as a scene state machine over one NavInfo that every scene shares. Menu buttons
 * raise static events, and each handler starts a fade whose first callback calls reset() and then
 * changeScene(idx). reset() returns all objects to a neutral state and drops every subscription.
 * changeScene then adds back only the handlers the new index needs, sets the music and builds the
 * new scene.
 */
using UnityEngine;

public class MainNav : MonoBehaviour {
	
	/// <summary>
	/// Static, so the chosen language outlives any one instance; changeLanguageTo writes it and
	/// doStart applies it again.
	/// </summary>
	[HideInInspector] public static int currentLanguage = MainNav.LANGUAGE_ENGLISH_SEFARDI;
	
	public MainGameObjectsClass MainGameObjects;
	public HUDGameObjectsClass HUDGameObjects;
	
	public bool inIsrael;
	
	[HideInInspector] public BaseSceneNav currentScene;
	
	[HideInInspector] public NavInfo navInfo;
	
	public const int LANGUAGE_ENGLISH_SEFARDI = 1;
	public const int LANGUAGE_HEBREW = 2;
	public const int LANGUAGE_ENGLISH_ASHKENAZI = 3;
	
	// Use this for initialization
	void Start () {
		// NavInfo must exist before reset(), which reads nearly all of its fields; the
		// AudioManager comes from a child named AUDIOMANAGER.
		navInfo = new NavInfo(
			this,
			transform.Find("AUDIOMANAGER").gameObject.GetComponent<AudioManager>(),
			MainNav.currentLanguage, 
			MainGameObjects, 
			HUDGameObjects,
			inIsrael);
		
		reset();
		// Seeds Unity's generator from the tick count so random color picks differ between
		// launches.
		Random.seed = System.Environment.TickCount;
		navInfo.MainScripts.mainCamera.setToPosition(navInfo.MainScripts.mainCamera.cameraPositions.Wide);
		changeScene(0);
	}
	
	/// <summary>
	/// The events are reached through their type names, so they are static and outlive this
	/// component; unsubscribing stops a disabled instance from still being called.
	/// </summary>
	void OnDisable() {
		removeListeners();
	}
	
	void removeListeners() {
		GameMenu.GoHome -= goHome;
		GameMenu.Replay -= doReplay;
		StartButtonScript.OnTouched -= doStart;
		MainMenuScript.OnCredits -= doCredits;
		MainMenuScript.OnSongs -= doSongs;
		CreditsCloseButton.OnTouched -= closeCredits;
		SongsNav.closeSongs -= closeSongs;
	}
	
	/// <summary>
	/// Called from Start and from every fade callback before changeScene. It hides each
	/// scene-specific object, clears candles and flames, and resets coins and counters, then shows
	/// the menorah again. Because it ends with removeListeners, changeScene alone decides which
	/// events are wired for the next scene.
	/// </summary>
	void reset() {
		navInfo.MainGameObjects.Menorah.transform.position = navInfo.originalMenorahPosition;
		navInfo.MainGameObjects.SpinnerInteractive.SetActive(false);
		navInfo.MainGameObjects.SpinnerAnimated.SetActive(false);
		navInfo.MainGameObjects.SpinnerSpinIt.SetActive(false);
		navInfo.MainGameObjects.ShamashInteractive.SetActive(false);
		navInfo.MainGameObjects.Dreidel.SetActive(false);
		navInfo.MainGameObjects.BookContainer.SetActive(false);
		navInfo.HUDGameObjects.SpinnerSlices.SetActive(false);
		navInfo.HUDGameObjects.UserCandlesContainer.SetActive(false);
		navInfo.HUDGameObjects.BackButton.SetActive(false);
		navInfo.MainGameObjects.Menorah.SetActive(false);
		navInfo.MainGameObjects.GameMenu.SetActive(false);
		navInfo.MainGameObjects.MainMenu.SetActive(false);
		navInfo.MainGameObjects.Credits.SetActive(false);
		navInfo.MainGameObjects.GiftsHolder.SetActive(false);
		navInfo.MainGameObjects.EndSparkles.SetActive(false);
		navInfo.MainGameObjects.Hazers[0].SetActive(false);
		navInfo.MainGameObjects.Hazers[1].SetActive(false);
		navInfo.MainScripts.book.visibleState = BookScript.VISIBLE_STATE.None;
		navInfo.MainGameObjects.ShamashOnMenorah.SetActive(true);
		navInfo.MainScripts.coinHolder.reset();
		// Recomputed on each reset, but hebrewDateInfo was built once from the clock in NavInfo's
		// constructor, so the day does not advance while the app runs.
		navInfo.currentDayOfChanukah = navInfo.getSystemDayOfChanukah();
		navInfo.currentCandleToPlace = 0;
		navInfo.audioManager.StopAllSequencesExceptMusic();
		for(int i=0;i<navInfo.MainScripts.menorahCandles.Length;i++) {
			navInfo.MainScripts.menorahCandles[i].setMode(MenorahCandle.MODE.NONE);
		}
		navInfo.MainScripts.shamashMenorah.fire.SetActive(false);
		navInfo.MainScripts.shamashMenorah.hazer.SetActive(false);
		navInfo.MainScripts.shamashInteractive.fire.SetActive(false);
		navInfo.MainGameObjects.Menorah.SetActive(true);
		removeListeners();
	}
	
	/// <summary>
	/// Each handler only starts a fade; the first callback passed does the reset and scene change.
	/// Home, songs, replay and start use white, credits black.
	/// </summary>
	void goHome() {
		FadeEffect.doFade(midFadeForHome, null, 1f, 1f, FadeEffect.COLORTYPE_WHITE);
	}
	
	void doCredits() {
		FadeEffect.doFade(midFadeForCredits, null, 1f, 1f, FadeEffect.COLORTYPE_BLACK);
	}
	
	void doSongs() {
		FadeEffect.doFade(midFadeForSongs, null, 1f, 1f, FadeEffect.COLORTYPE_WHITE);
	}
	
	void closeCredits() {
		FadeEffect.doFade(midFadeForCloseCredits, null, 1f, 1f, FadeEffect.COLORTYPE_BLACK);
	}
	
	void closeSongs() {
		FadeEffect.doFade(midFadeForCloseSongs, null, 1f, 1f, FadeEffect.COLORTYPE_WHITE);
	}
	
	void doReplay() {
		FadeEffect.doFade(midFadeForReplay, null, 1f, 1f, FadeEffect.COLORTYPE_WHITE);
	}
	
	/// <summary>
	/// The language is applied before the fade, so the menorah animator already has LanguageID when
	/// scene 1 is built.
	/// </summary>
	void doStart() {
		AnalyticsHelper.SendScreen(AnalyticsHelper.SCREEN_START);
		navInfo.changeLanguageTo(MainNav.currentLanguage);
		FadeEffect.doFade(midFadeForStart, endFadeForStart, 1f, 1f, FadeEffect.COLORTYPE_WHITE);
	}
	
	void midFadeForHome() {
		reset();
		navInfo.hasPlayedScene2 = false;
		changeScene(0);
	}
	
	void midFadeForCredits() {
		reset();
		changeScene(5);
	}
	
	void midFadeForSongs() {
		reset();
		changeScene(6);
	}
	
	void midFadeForCloseCredits() {
		reset();
		changeScene(0);
	}
	
	void midFadeForCloseSongs() {
		reset();
		changeScene(0);
	}
	
	/// <summary>
	/// Only replay sets hasPlayedScene2; home and start clear it, and credits and songs leave it
	/// unchanged.
	/// </summary>
	void midFadeForReplay() {
		reset();
		navInfo.hasPlayedScene2 = true;
		changeScene(2);
	}
	
	void midFadeForStart() {
		reset();
		navInfo.hasPlayedScene2 = false;
		changeScene(1);
	}
	
	/// <summary>
	/// The cast holds only while currentScene is the Scene1Nav that midFadeForStart created.
	/// </summary>
	void endFadeForStart() {
		(currentScene as Scene1Nav).beginAnimation();
	}
	
	/// <summary>
	/// Ends the old scene, cancels pending genericInvoker calls, wires events and sets music before
	/// building and starting the scene for idx: 0 main menu, 1 to 4 game scenes, 5 credits, 6
	/// songs.
	/// </summary>
	public void changeScene(int idx) {
		if(currentScene != null) {
			currentScene.EndScene();
		}
		navInfo.MainScripts.genericInvoker.cancelInvoker();
		// Game scenes add GoHome and Replay only while GameMenu is hidden. reset() hides it and
		// drops the handlers, while a move such as scene 1 to 2 through Scene1Nav keeps the menu
		// shown, so each handler is added once. The main menu handlers rely on the same guard on
		// MainMenu.
		if(idx != 0 && idx != 5 && idx != 6 && !navInfo.MainGameObjects.GameMenu.activeSelf) {
			navInfo.MainGameObjects.GameMenu.SetActive(true);
			GameMenu.GoHome += goHome;
			GameMenu.Replay += doReplay;
		} else if(idx == 0 && !navInfo.MainGameObjects.MainMenu.activeSelf) {
			StartButtonScript.OnTouched += doStart;
			MainMenuScript.OnCredits += doCredits;
			MainMenuScript.OnSongs += doSongs;
		}
		// Credits leave the music untouched, songs stop it, and the main menu plays MUSIC_START at
		// full volume.
		if(idx == 5) {
			CreditsCloseButton.OnTouched += closeCredits;
		} else if(idx == 6) {
			navInfo.audioManager.StopSequence(AudioManager.CHANNEL_MUSIC);
			SongsNav.closeSongs += closeSongs;
		} else if(idx == 0) {
			navInfo.audioManager.audioSources[AudioManager.CHANNEL_MUSIC].volume = 1f;
			navInfo.audioManager.PlaySequence(new string[] {
				AudioEffectNames.MUSIC_START
			}, 14, AudioManager.CHANNEL_MUSIC);
		} else {
			// Game scenes duck the music channel to 0.15; only scene 2 plays MUSIC_SEVIVON and the
			// others stop it. The menorah gets a fixed local position and a 180 degree turn about
			// Y, so every game scene starts from the same pose.
			navInfo.audioManager.audioSources[AudioManager.CHANNEL_MUSIC].volume = .15f;
			if(idx == 2) {
				navInfo.audioManager.PlaySequence(new string[] {
					AudioEffectNames.MUSIC_SEVIVON 
				}, 14, AudioManager.CHANNEL_MUSIC);
			} else {
				navInfo.audioManager.StopSequence(AudioManager.CHANNEL_MUSIC);
			}
			navInfo.MainGameObjects.Menorah.transform.localPosition = new Vector3(-3.017627E-08f, 0f, .21f);
			navInfo.MainGameObjects.Menorah.transform.localEulerAngles = new Vector3(0, 180f, 0);
		}
		Debug.Log("STARTING SCENE "+idx);
		switch(idx) {
			case 0:
				currentScene = new SceneMainMenu(navInfo);
			break;
			case 1:
				currentScene = new Scene1Nav(navInfo);
			break;
			case 2:
				currentScene = new Scene2Nav(navInfo);
			break;
			case 3:
				currentScene = new Scene3Nav(navInfo);
			break;
			case 4:
				currentScene = new Scene4Nav(navInfo);
			break;
			case 5:
				currentScene = new CreditsScene(navInfo);
			break;
			case 6:
				currentScene = new SongsNav(navInfo);
			break;
		}
		if(currentScene != null) {
			currentScene.StartScene();
		}
	}
}

/// <summary>
/// Shared scene context: component lookups made once, the audio manager, the date and current day,
/// candle placement state and run flags.
/// </summary>
public class NavInfo {
	
	public MainNav mainNav;
	public AudioManager audioManager;
	
	public HebrewDateInfo hebrewDateInfo;
	public int currentDayOfChanukah;
	
	public ColorOption currentColorToPlace;
	public int currentCandleToPlace;
	
	public HUDGameObjectsClass HUDGameObjects;
	public HUDScriptsClass HUDScripts;
	public HUDAnimatorsClass HUDAnimators;
	
	public MainGameObjectsClass MainGameObjects;
	public MainScriptsClass MainScripts;
	public MainAnimatorsClass MainAnimators;
	
	public bool inIsrael;
	public bool hasPlayedScene2;
	
	public Vector3 originalMenorahPosition;
	
	public NavInfo(MainNav _mainNav, AudioManager _audioManager, int newLanguage, MainGameObjectsClass _MainGameObjects, HUDGameObjectsClass _HUDGameObjects, bool _inIsrael) {
		mainNav = _mainNav;
		audioManager = _audioManager;
		MainGameObjects = _MainGameObjects;
		MainScripts = new MainScriptsClass(MainGameObjects);
		MainAnimators = new MainAnimatorsClass(MainGameObjects);
		HUDGameObjects = _HUDGameObjects;
		HUDScripts = new HUDScriptsClass(HUDGameObjects);
		HUDAnimators = new HUDAnimatorsClass(HUDGameObjects);
		inIsrael = _inIsrael;
		originalMenorahPosition = MainGameObjects.Menorah.transform.position;
		hebrewDateInfo = new HebrewDateInfo(System.DateTime.Now);
		changeLanguageTo(newLanguage);
	}
	
	public void changeLanguageTo(int newLanguage) {
		MainNav.currentLanguage = newLanguage;
		MainAnimators.menorahAnimator.SetInteger("LanguageID", newLanguage);
	}
	
	/// <summary>
	/// Returns 1 to 8 inside the range and 0 elsewhere, taking daysInKislev as the length of month
	/// 3. Month 3 day 25 gives 25 - 24 = 1. With daysInKislev 30, month 4 accepts days up to 32 -
	/// 30 = 2, and day 2 gives (30 - 24) + 2 = 8. With 29 it accepts up to day 3, which gives 5 + 3
	/// = 8.
	/// </summary>
	public int getSystemDayOfChanukah() {
		if((hebrewDateInfo.month == 3 && hebrewDateInfo.day >= 25) || (hebrewDateInfo.month == 4 && hebrewDateInfo.day <= 32 - hebrewDateInfo.daysInKislev)) {
			if(hebrewDateInfo.month == 3) {
				return hebrewDateInfo.day - 24;
			} else {
				return ((hebrewDateInfo.daysInKislev - 24)+hebrewDateInfo.day);
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Integer Random.Range excludes its upper bound, so any set from 0 to Length - 1 can be
	/// chosen; its colors are shuffled before being returned.
	/// </summary>
	public ColorOption[] getNewColorOptions() {
		ColorOption[] colorOptions = MainGameObjects.ColorSets[Random.Range(0, MainGameObjects.ColorSets.Length)].colors;
		ArrayUtils.Shuffle(colorOptions);
		return colorOptions;
	}
}

public class MainScriptsClass {
	
	public SpinnerInteractiveWheel spinnerWheel;
	public DreidelScript dreidel;
	public SpinItButton spinnerSpinIt;
	public MenorahCandle[] menorahCandles;
	public MainCameraScript mainCamera;
	public GenericInvoker genericInvoker;
	public ShamashInteractiveScript shamashInteractive;
	public MenorahShamashScript shamashMenorah;
	public BookScript book;
	public GiftsScript gifts;
	public CoinHolderScript coinHolder;
	public GameMenu gameMenu;
	public CreditsHolder creditsHolder;
	
	/// <summary>
	/// Looks up each script once so scenes avoid repeated GetComponent calls; menorahCandles keeps
	/// the index order of MainGameObjects.MenorahCandles, and the wheel sits on a child named
	/// Wheel.
	/// </summary>
	public MainScriptsClass(MainGameObjectsClass GameObjects) {
		mainCamera = GameObjects.MainCamera.GetComponent<MainCameraScript>();
		spinnerWheel = GameObjects.SpinnerInteractive.transform.Find("Wheel").gameObject.GetComponent<SpinnerInteractiveWheel>();
		dreidel = GameObjects.Dreidel.GetComponent<DreidelScript>();
		spinnerSpinIt = GameObjects.SpinnerSpinIt.GetComponent<SpinItButton>();
		menorahCandles = new MenorahCandle[GameObjects.MenorahCandles.Length];
		for(int i=0;i<GameObjects.MenorahCandles.Length;i++) {
			GameObject candle = GameObjects.MenorahCandles[i];
			menorahCandles[i] = candle.GetComponent<MenorahCandle>();
		}
		genericInvoker = GameObjects.GenericInvoker.GetComponent<GenericInvoker>();
		shamashInteractive = GameObjects.ShamashInteractive.GetComponent<ShamashInteractiveScript>();
		shamashMenorah = GameObjects.ShamashOnMenorah.GetComponent<MenorahShamashScript>();
		book = GameObjects.BookContainer.GetComponent<BookScript>();
		gifts = GameObjects.GiftsHolder.GetComponent<GiftsScript>();
		coinHolder = GameObjects.CoinHolder.GetComponent<CoinHolderScript>();
		gameMenu = GameObjects.GameMenu.GetComponent<GameMenu>();
		creditsHolder = GameObjects.Credits.GetComponent<CreditsHolder>();
	}
	
}

public class HUDScriptsClass {
	
	public SpinnerSlice spinnerSlice;
	public UserCandles[] userCandles;
	
	public HUDScriptsClass(HUDGameObjectsClass GameObjects) {
		spinnerSlice = GameObjects.SpinnerSlices.GetComponent<SpinnerSlice>();
		userCandles = new UserCandles[GameObjects.UserCandles.Length];
		for(int i=0;i<GameObjects.UserCandles.Length;i++) {
			GameObject candle = GameObjects.UserCandles[i];
			userCandles[i] = candle.GetComponent<UserCandles>();
		}
	}
	
}

public class MainAnimatorsClass {
	
	public Animator menorahAnimator;
	public Animator spinnerAnimator;
	
	/// <summary>
	/// menorahAnimator also gets LanguageID from changeLanguageTo and OptionIDX1 from Scene1Nav.
	/// </summary>
	public MainAnimatorsClass(MainGameObjectsClass GameObjects) {
		menorahAnimator = GameObjects.Menorah.GetComponent<Animator>();
		spinnerAnimator = GameObjects.SpinnerAnimated.GetComponent<Animator>();
	}
	
}

public class HUDAnimatorsClass {
	public HUDAnimatorsClass(HUDGameObjectsClass GameObjects) {}
}
