/*
 * Builds the whole object tree in code: Build makes an inactive root, fills it through the audio,
 * HUD, book, gifts, menu and decor builders, sets each component's fields to the objects and
 * cameras it needs, then activates the root and returns the MainNav. The builders share the
 * MainGameObjectsClass and HUDGameObjectsClass instances that MainNav holds. Every collider passes
 * through Sphere, Box or Capsule, so it lands on Clickables, which Player searches by object name.
 * Order matters: BuildHUD must run before BuildBook, which reads hud.BackButton, and the Credits
 * component made on the main camera is handed into BuildMenus.
 */
using System.Collections.Generic;
using UnityEngine;

// The one scene, built in code as the scene file would have held it. Each camera has its own
// region of space: the world near the origin (main camera), the main menu at x 100, the HUD at
// x 200, the spinner slice at x 300, the game menu and credits at x 400.
public class ExampleScene {

	/// <summary>
	/// Sphere, Box and Capsule append every collider they make, and nothing else in this file adds
	/// to it; Player walks it to find clickable objects by name and to print them. Build replaces
	/// it with a new list first, so a second build keeps no colliders from the old tree.
	/// </summary>
	public static List<Collider> Clickables = new List<Collider>();

	/// <summary>
	/// Equals 1024/768 ≈ 1.333. The slices, menu and close cameras sit 0.3 × aspect ≈ 0.4 (or −0.4)
	/// in x from their rigs, and the script that owns each camera gets the matching marginX of 0.3
	/// or −0.3; keep the two in step when changing either.
	/// </summary>
	const float aspect = 1024f / 768f;

	/// <summary>
	/// Eight angles in degrees, one per wheel slice, in slice order; the slice loop in Build turns
	/// each one into that slice's place on the wheel.
	/// </summary>
	static readonly float[] wheelRots = { 333.97f, 288.17f, 242.5f, 197f, 152f, 108.6f, 62.8f, 18.57f };

	public static MainNav Build() {
		// A fresh list per build, so Clickables holds only colliders of this tree.
		Clickables = new List<Collider>();
		GameObject root = new GameObject("Scene");
		// The root stays inactive while it is filled and is switched on only at the end, so in
		// Unity no component under it gets Awake or OnEnable before every field and collider is
		// set; DreidelScript, for one, looks up its SphereCollider in Awake, though that collider
		// is added after the script.
		root.SetActive(false);

		// Holds the coin and poof templates; kept inactive so the templates stay hidden even after
		// the root is switched on. They are handed on as CoinHolderScript.prefab and
		// GiftsScript.poofPrefab.
		GameObject prefabs = Make("Prefabs", root, Vector3.zero);
		prefabs.SetActive(false);
		GameObject coin = Make("Coin", prefabs, Vector3.zero);
		coin.AddComponent<Renderer>();
		GameObject poof = Make("Poof", prefabs, Vector3.zero);
		poof.AddComponent<Renderer>();

		// Plain holders filled in place by the builders below; nav keeps these same instances, so
		// every later assignment to main or hud is visible through nav.
		MainGameObjectsClass main = new MainGameObjectsClass();
		HUDGameObjectsClass hud = new HUDGameObjectsClass();

		GameObject navObject = Make("MainNav", root, Vector3.zero);
		MainNav nav = navObject.AddComponent<MainNav>();
		nav.inIsrael = false;
		nav.MainGameObjects = main;
		nav.HUDGameObjects = hud;
		AudioManager audio = BuildAudio(navObject);

		// Placed at the Wide view's position but with no rotation, while Wide pitches 5 degrees.
		Camera mainCamera = MakeCamera("MainCamera", root, new Vector3(0, 1, -3.5f));
		mainCamera.gameObject.tag = "MainCamera";
		main.MainCamera = mainCamera;
		MainCameraScript cameraScript = mainCamera.gameObject.AddComponent<MainCameraScript>();
		cameraScript.defaultTweenTime = 1;
		cameraScript.cameraPositions = new MainCameraScript.CameraPositions();
		// Each view is a position followed by three rotation angles. Dreidel and DreidelAbove
		// share x −0.35 with the dreidel's onscreen place, and BookView stands 1 unit in front of
		// BookContainer at the same height (z −1.9 against −0.9, y 0.6).
		cameraScript.cameraPositions.Wide = View(0, 1, -3.5f, 5, 0, 0);
		cameraScript.cameraPositions.Closeup = View(0, 0.65f, -1.6f, 0, 0, 0);
		cameraScript.cameraPositions.Dreidel = View(-0.35f, 0.45f, -1.2f, 25, 0, 0);
		cameraScript.cameraPositions.DreidelAbove = View(-0.35f, 0.75f, -0.75f, 75, 0, 0);
		cameraScript.cameraPositions.BookView = View(0, 0.6f, -1.9f, 0, 0, 0);
		cameraScript.cameraPositions.Home = View(0, 0.6f, -2.4f, 0, 0, 0);
		cameraScript.cameraPositions.DreidelAgain = View(-0.2f, 0.7f, -1.4f, 0, 0, 0);
		// Lives on the main camera and is passed into BuildMenus, where CreditsHolder gets it.
		Credits credits = mainCamera.gameObject.AddComponent<Credits>();
		credits.duration = 5;

		// The menorah and its candles; scenes 1 to 4 turn it to face the main camera.
		main.Menorah = Make("Menorah", root, new Vector3(0, 0, 0.21f));
		// The half turn about y mirrors local x and z, so a candle at local x −0.49 lands at world
		// x 0.49.
		main.Menorah.transform.localEulerAngles = new Vector3(0, 180, 0);
		main.Menorah.AddComponent<Animator>();
		main.MenorahCandles = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			// Two rows of four with a gap in the middle: i = 0..3 gives 0.49, 0.37, 0.25, 0.13 and
			// i = 4..7 gives −0.13, −0.25, −0.37, −0.49. That leaves 0.26 open around x 0, where
			// the shamash stands higher, at y 0.5 against the candles' 0.35.
			float x = i < 4 ? 0.49f - 0.12f * i : -0.13f - 0.12f * (i - 4);
			// The sign flip, undone by the menorah's half turn, puts MenorahCandle1 at world x
			// 0.49 and MenorahCandle8 at −0.49.
			GameObject candle = Make("MenorahCandle" + (i + 1), main.Menorah, new Vector3(-x, 0.35f, 0));
			candle.AddComponent<Renderer>();
			MenorahCandle script = candle.AddComponent<MenorahCandle>();
			script.thisCollider = Capsule(candle, 0.03f, 0.16f);
			script.targetCamera = mainCamera;
			// Each candle gets its own new ghost and regular Material objects rather than shared
			// ones.
			script.ghostMaterial = new Material("Ghost");
			script.regularMaterial = new Material("Candle");
			script.MainoffsetX = 0.1f;
			script.fire = Fire(candle);
			script.signaler = Make("Signaler", candle, new Vector3(0, 0.2f, 0));
			main.MenorahCandles[i] = candle;
		}
		main.ShamashOnMenorah = Make("ShamashOnMenorah", main.Menorah, new Vector3(0, 0.5f, 0));
		MenorahShamashScript shamash = main.ShamashOnMenorah.AddComponent<MenorahShamashScript>();
		shamash.targetCamera = mainCamera;
		shamash.thisCollider = Capsule(main.ShamashOnMenorah, 0.03f, 0.16f);
		shamash.fire = Fire(main.ShamashOnMenorah);
		shamash.hazer = Make("ShamashHazer", main.ShamashOnMenorah, Vector3.zero);

		// Where the menorah's shamash shows in scenes 1 to 4, so a press there can go on as a drag.
		main.ShamashInteractive = Make("ShamashInteractive", root, new Vector3(0, 0.5f, 0.21f));
		Capsule(main.ShamashInteractive, 0.03f, 0.16f);
		main.ShamashInteractive.AddComponent<Renderer>();
		ShamashInteractiveScript interactive = main.ShamashInteractive.AddComponent<ShamashInteractiveScript>();
		// Both camera fields point at the main camera.
		interactive.thisCamera = mainCamera;
		interactive.targetCamera = mainCamera;
		interactive.fire = Fire(main.ShamashInteractive);

		// Four sets of four colours; Colour turns each id into its Color, and ids may repeat
		// across sets.
		main.ColorSets = new ColorSet[] {
			Colours("red", "blue", "green", "yellow"),
			Colours("orange", "purple", "pink", "white"),
			Colours("gray", "brown", "blue", "red"),
			Colours("yellow", "white", "orange", "green")
		};

		// The wheel: its own code places SpinnerInteractive; the slices lie in the wheel's XZ plane.
		main.SpinnerInteractive = Make("SpinnerInteractive", root, new Vector3(0, 0.974f, -0.674f));
		GameObject wheel = Make("Wheel", main.SpinnerInteractive, Vector3.zero);
		wheel.AddComponent<Renderer>();
		SpinnerInteractiveWheel wheelScript = wheel.AddComponent<SpinnerInteractiveWheel>();
		wheelScript.MainCamera = mainCamera;
		// The slice spheres sit 0.1 from the wheel's centre with radius 0.035, so each reaches at
		// most 0.135 out and stays inside this 0.15 collider.
		wheelScript.mainCollider = Sphere(wheel, 0.15f);
		wheelScript.targetSphereColliders = new SphereCollider[8];
		for (int i = 0; i < 8; i++) {
			// Worked for slice 1: 180 − 333.97 = −153.97 degrees gives sin ≈ −0.439 and cos ≈
			// −0.899, so Slice1 sits at local (−0.044, 0, −0.090). Every slice lies 0.1 from the
			// wheel's centre.
			float angle = (180 - wheelRots[i]) * Mathf.Deg2Rad;
			GameObject slice = Make("Slice" + (i + 1), wheel, new Vector3(0.1f * Mathf.Sin(angle), 0, 0.1f * Mathf.Cos(angle)));
			wheelScript.targetSphereColliders[i] = Sphere(slice, 0.035f);
		}
		main.SpinnerSpinIt = Make("SpinnerSpinIt", root, new Vector3(-0.35f, 0.85f, -0.674f));
		main.SpinnerSpinIt.AddComponent<Renderer>();
		SpinItButton spinIt = main.SpinnerSpinIt.AddComponent<SpinItButton>();
		spinIt.viewCamera = mainCamera;
		Sphere(main.SpinnerSpinIt, 0.07f);
		main.SpinnerAnimated = Make("SpinnerAnimated", root, new Vector3(0, 0.974f, -0.674f));
		Animator spinnerAnimator = main.SpinnerAnimated.AddComponent<Animator>();
		spinnerAnimator.AddEvent("SpinnerIntro", 1, "startedZoom");
		spinnerAnimator.AddEvent("SpinnerIntro", 3, "finishedZoom");
		main.SpinnerAnimated.AddComponent<SpinnerAnimatedScript>();

		// Starts exactly at the offscreen place set below, so setting DreidelScript's state to
		// OFFSCREEN does not move it from here.
		main.Dreidel = Make("Dreidel", root, new Vector3(-1.5f, 1.5f, -0.6f));
		// The script is added before its SphereCollider; this order works here because the root is
		// still inactive, so the script's Awake runs only after the collider exists.
		DreidelScript dreidel = main.Dreidel.AddComponent<DreidelScript>();
		Sphere(main.Dreidel, 0.08f);
		dreidel.targetCamera = mainCamera;
		dreidel.offscreen = Place(-1.5f, 1.5f, -0.6f, 0, 0, 0);
		dreidel.onscreen = Place(-0.35f, 0.75f, -0.6f, 0, 0, 0);
		dreidel.landed = Place(-0.35f, 0.15f, -0.6f, 0, 0, 0);
		dreidel.faces = new Renderer[4];
		// Face i sits 0.05 from the centre at 90 × i degrees: Face1 at (0, 0, 0.05), Face2 at
		// (0.05, 0, 0), Face3 at (0, 0, −0.05) and Face4 at (−0.05, 0, 0), up to float rounding.
		// DreidelScript's drop spin relies on that spacing.
		for (int i = 0; i < 4; i++) {
			float angle = 90 * i * Mathf.Deg2Rad;
			dreidel.faces[i] = Make("Face" + (i + 1), main.Dreidel, new Vector3(0.05f * Mathf.Sin(angle), 0, 0.05f * Mathf.Cos(angle))).AddComponent<Renderer>();
		}
		// Both letters sit on Face4; DreidelScript.setFaces shows exactly one of them.
		dreidel.shin = Make("Shin", dreidel.faces[3].gameObject, Vector3.zero);
		dreidel.pe = Make("Pe", dreidel.faces[3].gameObject, Vector3.zero);
		main.Hazers = new GameObject[] { Make("Hazer1", root, new Vector3(-0.35f, 0.75f, -0.65f)), Make("Hazer2", root, new Vector3(-0.35f, 0.6f, -0.65f)) };
		main.GenericInvoker = Make("GenericInvoker", root, Vector3.zero);
		main.GenericInvoker.AddComponent<GenericInvoker>();

		// BuildHUD has to come first, because BuildBook reads hud.BackButton, which is still null
		// until BuildHUD sets it.
		BuildHUD(root, main, hud, mainCamera, audio);
		BuildBook(root, main, hud, mainCamera);
		BuildGifts(root, main, mainCamera, poof);

		// The holder sits in the x 400 region used by the game menu and credits, and its offset
		// repeats that same point.
		main.CoinHolder = Make("CoinHolder", root, new Vector3(403, -12, 40));
		CoinHolderScript coins = main.CoinHolder.AddComponent<CoinHolderScript>();
		coins.prefab = coin;
		coins.offset = new Vector3(403, -12, 40);
		// Scene4Nav activates these once all gifts are finished.
		main.EndSparkles = Make("EndSparkles", root, new Vector3(0, 0.6f, 0));
		main.EndSparkles.AddComponent<Renderer>();

		BuildMenus(root, main, mainCamera, credits);
		BuildDecor(root, mainCamera);

		root.SetActive(true);
		return nav;
	}

	/// <summary>
	/// Four AudioSources share one child object of the nav. Folder names and Ashkenazi clip lists
	/// are filled as parallel arrays of 14 entries, indexed alike.
	/// </summary>
	static AudioManager BuildAudio(GameObject navObject) {
		GameObject audioObject = Make("AUDIOMANAGER", navObject, Vector3.zero);
		AudioManager audio = audioObject.AddComponent<AudioManager>();
		audio.audioSources = new AudioSource[4];
		for (int i = 0; i < 4; i++) {
			audio.audioSources[i] = audioObject.AddComponent<AudioSource>();
		}
		audio.sceneFolderNames = new string[14];
		for (int i = 0; i < 12; i++) {
			// The "00" format pads to two digits: i = 0 gives Scene01 and i = 11 gives Scene12,
			// leaving slots 12 and 13 for Effects and Music.
			audio.sceneFolderNames[i] = "Scene" + (i + 1).ToString("00");
		}
		audio.sceneFolderNames[12] = "Effects";
		audio.sceneFolderNames[13] = "Music";
		audio.foldersNoLanguage = new int[] { 13, 14 };
		// One row per entry of sceneFolderNames, in the same order, so row 0 belongs to Scene01
		// and the last two rows to Effects and Music. An empty row means that folder has no
		// Ashkenazi clips. The table must keep 14 rows, or the copy loop below reads past its end.
		string[][] ashkenazi = {
			new string[] { "1a", "1b", "1" },
			new string[] { "1-e", "1-f", "5", "6a-1", "6a-2", "6a-3", "6a-4" },
			new string[] { "8-red", "8-blue", "8-green", "8-yellow" },
			new string[] { "9-red", "9-blue", "13-1", "13-2", "14a-1", "14a-2" },
			new string[] { "15", "15-short" },
			new string[] { "17" },
			new string[] { },
			new string[] { "26", "15-light" },
			new string[] { },
			new string[] { "8-red", "8-blue" },
			new string[] { "41", "42", "43", "44" },
			new string[] { "18", "220", "Hanerot-Halalu" },
			new string[] { },
			new string[] { }
		};
		audio.HasAshkenaziScenes = new AudioManager.HasAshkenaziSceneClass[14];
		for (int i = 0; i < 14; i++) {
			audio.HasAshkenaziScenes[i] = new AudioManager.HasAshkenaziSceneClass();
			// The row arrays are stored, not copied, so clipNames and the table row are the same
			// array.
			audio.HasAshkenaziScenes[i].clipNames = ashkenazi[i];
		}
		return audio;
	}

	static void BuildHUD(GameObject root, MainGameObjectsClass main, HUDGameObjectsClass hud, Camera mainCamera, AudioManager audio) {
		// Everything in the HUD lives around x 200, away from the world near the origin. The HUD
		// camera sits at the rig's centre with no rotation, facing +z, which is why HUD items are
		// placed at z 5.
		GameObject hudObject = Make("HUD", root, new Vector3(200, 0, 0));
		hud.HUDCamera = MakeCamera("HUDCamera", hudObject, Vector3.zero);
		hud.UserCandlesContainer = Make("UserCandlesContainer", hudObject, Vector3.zero);
		hud.UserCandles = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// Four candles one unit apart, at x −1.5, −0.5, 0.5 and 1.5, along y −2.
			GameObject candle = Make("UserCandle" + (i + 1), hud.UserCandlesContainer, new Vector3(-1.5f + i, -2, 5));
			Capsule(candle, 0.15f, 0.8f);
			candle.AddComponent<Renderer>();
			UserCandles script = candle.AddComponent<UserCandles>();
			// thisCamera is the HUD camera and sceneCamera is the main camera.
			script.thisCamera = hud.HUDCamera;
			script.sceneCamera = mainCamera;
			hud.UserCandles[i] = candle;
		}
		hud.BackButton = Make("BackButton", hudObject, new Vector3(-3.2f, -2.4f, 5));
		Box(hud.BackButton, new Vector3(0.5f, 0.5f, 0.1f));
		hud.BackButton.AddComponent<Renderer>();
		hud.BackButton.AddComponent<BackButtonScript>().targetCamera = hud.HUDCamera;

		// The slices holder is a separate rig at x 300, outside the HUD object, with its own
		// camera.
		GameObject slicesHolder = Make("SpinnerSlicesHolder", root, new Vector3(300, 0, 0));
		SpinnerSlicesHolder holder = slicesHolder.AddComponent<SpinnerSlicesHolder>();
		// 0.3 × aspect ≈ 0.4, matched by marginX 0.3 below.
		holder.thisCamera = MakeCamera("SlicesCamera", slicesHolder, new Vector3(0.3f * aspect, 0, 0));
		holder.marginX = 0.3f;
		hud.SpinnerSlices = Make("SpinnerSlices", slicesHolder, new Vector3(3, -1.9f, 5));
		Box(hud.SpinnerSlices, new Vector3(0.9f, 0.9f, 0.1f));
		hud.SpinnerSlices.AddComponent<Renderer>();
		SpinnerSlice slice = hud.SpinnerSlices.AddComponent<SpinnerSlice>();
		slice.targetCamera = holder.thisCamera;
		slice.audioManager = audio;
		// Eight textures, as many as the wheel has slices.
		slice.slices = Textures(8, 64, 64);
	}

	static void BuildBook(GameObject root, MainGameObjectsClass main, HUDGameObjectsClass hud, Camera mainCamera) {
		// At (0, 0.6, −0.9) the container stands 1 unit in front of the BookView camera position.
		main.BookContainer = Make("BookContainer", root, new Vector3(0, 0.6f, -0.9f));
		BookScript book = main.BookContainer.AddComponent<BookScript>();
		book.backButton = hud.BackButton;
		// Local (0.9, −0.6, 0.9) puts BookInHand at world (0.9, 0, 0).
		book.bookInHand = Make("BookInHand", main.BookContainer, new Vector3(0.9f, -0.6f, 0.9f));
		Sphere(book.bookInHand, 0.15f);
		book.bookInHand.AddComponent<Renderer>();
		book.bookInHand.AddComponent<BookInHandScript>().targetCamera = mainCamera;
		book.sefardiGO = Make("SefardiBook", main.BookContainer, new Vector3(0, 0, 0.05f));
		book.ashkenaziGO = Make("AshkenaziBook", main.BookContainer, new Vector3(0, 0, 0.05f));
		// Both books share one spot and get 20 pages each, the same count as the brachot table
		// below.
		foreach (GameObject pages in new GameObject[] { book.sefardiGO, book.ashkenaziGO }) {
			pages.AddComponent<Renderer>();
			pages.AddComponent<MegaBookBuilder>().NumPages = 20;
		}
		book.chanukahGO = Make("ChanukahTitle", main.BookContainer, new Vector3(0, 0.45f, 0.05f));
		book.chanukahGO.AddComponent<Renderer>();
		book.songButtons = Make("SongButtons", main.BookContainer, new Vector3(0.3f, 0, 0));
		SongButtonsScript songs = book.songButtons.AddComponent<SongButtonsScript>();
		songs.targetCamera = mainCamera;
		songs.colliders = new BoxCollider[7];
		// Seven buttons stacked down from y 0.3 in steps of 0.1 (0.3, 0.2 … −0.3); each box is
		// 0.08 tall, leaving 0.02 between neighbours.
		for (int i = 0; i < 7; i++) {
			songs.colliders[i] = Box(Make("SongButton" + (i + 1), book.songButtons, new Vector3(0, 0.3f - 0.1f * i, 0)), new Vector3(0.3f, 0.08f, 0.02f));
		}
		book.indexButton = Make("IndexButton", main.BookContainer, new Vector3(-0.5f, -0.4f, 0));
		Box(book.indexButton, new Vector3(0.15f, 0.15f, 0.02f));
		book.indexButton.AddComponent<Renderer>();
		book.indexButton.AddComponent<IndexButtonScript>().targetCamera = mainCamera;
		book.audioToggle = Make("AudioToggle", main.BookContainer, new Vector3(-0.25f, -0.4f, 0));
		Box(book.audioToggle, new Vector3(0.15f, 0.15f, 0.02f));
		book.audioToggle.AddComponent<Renderer>();
		AudioButtonScript toggle = book.audioToggle.AddComponent<AudioButtonScript>();
		toggle.targetCamera = mainCamera;
		toggle.textures = Textures(2, 32, 32);
		// Page N turns at brachot[N-1]; the placeholder narrations last one second.
		book.brachot = new BookScript.PageInfo[20];
		for (int i = 0; i < 20; i++) {
			book.brachot[i] = new BookScript.PageInfo();
		}
		// Only these slots get a timing, and brachot[1] alone also gets an Ashkenazi timing; the
		// rest keep PageInfo's initial values. For example, pages 2, 3 and 4 turn at 0.3, 0.6 and
		// 0.9.
		book.brachot[1].timing = 0.3f;
		book.brachot[1].ashkenaziTiming = 0.4f;
		book.brachot[2].timing = 0.6f;
		book.brachot[3].timing = 0.9f;
		book.brachot[7].timing = 0.3f;
		book.brachot[8].timing = 0.6f;
		book.brachot[11].timing = 0.3f;
		book.brachot[12].timing = 0.6f;
	}

	static void BuildGifts(GameObject root, MainGameObjectsClass main, Camera mainCamera, GameObject poof) {
		// The boxes go at x −0.45, −0.15, 0.15 and 0.45 within the holder, 0.3 apart and centred
		// on it.
		main.GiftsHolder = Make("GiftsHolder", root, new Vector3(0, 0.1f, -0.3f));
		GiftsScript gifts = main.GiftsHolder.AddComponent<GiftsScript>();
		gifts.gifts = new GiftBoxScript[4];
		for (int i = 0; i < 4; i++) {
			Vector3 place = new Vector3(-0.45f + 0.3f * i, 0, 0);
			GameObject box = Make("GiftBox" + (i + 1), main.GiftsHolder, place);
			Box(box, new Vector3(0.15f, 0.15f, 0.15f));
			box.AddComponent<Renderer>();
			gifts.gifts[i] = box.AddComponent<GiftBoxScript>();
			gifts.gifts[i].targetCamera = mainCamera;
			// Each present is a sibling of its box under the holder, at the same spot, not a child
			// of the box.
			gifts.gifts[i].present = Make("Present" + (i + 1), main.GiftsHolder, place);
			gifts.gifts[i].present.AddComponent<Renderer>();
		}
		gifts.presents = new Texture2D[] { new Texture2D(64, 32), new Texture2D(32, 64), new Texture2D(48, 48), new Texture2D(64, 48), new Texture2D(40, 64) };
		gifts.presentBigPosition = new Vector3(0, 0.6f, -1);
		gifts.poofPrefab = poof;
	}

	static void BuildMenus(GameObject root, MainGameObjectsClass main, Camera mainCamera, Credits credits) {
		// The main menu and its camera rig share the x 100 region; the camera is offset by 0.3 ×
		// aspect to match marginX 0.3.
		GameObject menuRig = Make("MenuRig", root, new Vector3(100, 0, 0));
		Camera menuCamera = MakeCamera("MenuCamera", menuRig, new Vector3(0.3f * aspect, 0, 0));
		main.MainMenu = Make("MainMenu", root, new Vector3(100, 0, 0));
		MainMenuScript menu = main.MainMenu.AddComponent<MainMenuScript>();
		menu.menuCamera = menuCamera;
		menu.marginX = 0.3f;
		GameObject start = Make("StartButton", main.MainMenu, new Vector3(-0.6f, -0.3f, 5));
		Sphere(start, 0.7f);
		start.AddComponent<Renderer>();
		start.AddComponent<StartButtonScript>().targetCamera = menuCamera;
		GameObject title = Make("Title", main.MainMenu, new Vector3(0.4f, 2.2f, 5));
		title.AddComponent<Renderer>();
		// The menu's buttons slide out of the open button, the languages out of the language button.
		menu.openButton = MenuButton("openclose", main.MainMenu, new Vector3(3.6f, -2.3f, 5), menuCamera, true);
		// The language button is made first, so one instance can sit in buttons, become
		// languageOpenButton and parent the language choices.
		MainMenuButtonScript language = MenuButton("language", menu.openButton.gameObject, new Vector3(0, 1.8f, 0), menuCamera, false);
		// Array order follows height above the open button: parents at 0.9, language at 1.8,
		// credits at 2.7, songs at 3.6.
		menu.buttons = new MainMenuButtonScript[] {
			MenuButton("parents", menu.openButton.gameObject, new Vector3(0, 0.9f, 0), menuCamera, false),
			language,
			MenuButton("credits", menu.openButton.gameObject, new Vector3(0, 2.7f, 0), menuCamera, false),
			MenuButton("songs", menu.openButton.gameObject, new Vector3(0, 3.6f, 0), menuCamera, false)
		};
		menu.languageOpenButton = language;
		// The three choices run left from the language button in steps of 0.9.
		menu.languageButtons = new MainMenuButtonScript[] {
			MenuButton("language-sefardi", language.gameObject, new Vector3(-0.9f, 0, 0), menuCamera, false),
			MenuButton("language-ashkenazi", language.gameObject, new Vector3(-1.8f, 0, 0), menuCamera, false),
			MenuButton("language-hebrew", language.gameObject, new Vector3(-2.7f, 0, 0), menuCamera, false)
		};
		foreach (MainMenuButtonScript button in menu.languageButtons) {
			button.isHorizontal = true;
		}
		menu.openTexture = new Texture2D(32, 32);
		menu.closeTexture = new Texture2D(32, 32);
		menu.languageClosed = Textures(4, 32, 32);
		menu.languageOpened = Textures(4, 32, 32);
		menu.languageSelection = Textures(4, 32, 32);
		// Start and title each carry an English and a Hebrew texture.
		menu.swappables = new MainMenuScript.MainMenuSwappable[] { Swappable(start), Swappable(title) };

		// The game menu, the credits and their camera share the x 400 region. Here the offset and
		// marginX are both negative: −0.3 × aspect ≈ −0.4 and −0.3.
		GameObject closeRig = Make("CloseRig", root, new Vector3(400, 0, 0));
		Camera closeCamera = MakeCamera("CloseCamera", closeRig, new Vector3(-0.3f * aspect, 0, 0));
		closeCamera.gameObject.AddComponent<CloseCameraScript>().marginX = -0.3f;
		main.GameMenu = Make("GameMenu", root, new Vector3(400, 0, 0));
		main.GameMenu.AddComponent<GameMenu>();
		// These ids are exactly the ones GameMenu.buttonTouched switches on. MenuButton uses the
		// id as both the object name and the button id, so renaming one here breaks that match.
		MenuButton("home", main.GameMenu, new Vector3(2.6f, 2.3f, 5), closeCamera, true);
		MenuButton("spinagain", main.GameMenu, new Vector3(2.6f, 1.4f, 5), closeCamera, true);

		main.Credits = Make("Credits", root, new Vector3(400, 0, 0));
		// CreditsHolder gets the Credits component that Build put on the main camera.
		main.Credits.AddComponent<CreditsHolder>().creditsScript = credits;
		main.Credits.AddComponent<CreditsExampleScript>();
		Make("CreditsRoll", main.Credits, new Vector3(0.4f, 0, 6)).AddComponent<Renderer>();
		// Placed at the same point as the home button.
		GameObject close = Make("CreditsCloseButton", main.Credits, new Vector3(2.6f, 2.3f, 5));
		Sphere(close, 0.35f);
		close.AddComponent<Renderer>();
		close.AddComponent<CreditsCloseButton>().targetCamera = closeCamera;
	}

	static void BuildDecor(GameObject root, Camera mainCamera) {
		// Decor sits 4 units further along z than the origin, and every piece below is its child.
		GameObject decor = Make("Decor", root, new Vector3(0, 0, 4));
		Make("sun", decor, new Vector3(0, 5, 0)).AddComponent<Light>();
		gui sky = Make("DayNight", decor, Vector3.zero).AddComponent<gui>();
		sky.mat = new Material("Skybox Night");
		sky.mat1 = new Material("Skybox Day");
		// lookAt gets the main camera's transform as player.
		Make("Flag", decor, new Vector3(-2, 1, 0)).AddComponent<lookAt>().player = mainCamera.transform;
		Make("Windmill", decor, new Vector3(2, 1, 0)).AddComponent<wind_rot>();
		GameObject torch = Make("Torch", decor, new Vector3(-1, 0.5f, 0));
		torch.AddComponent<Light>();
		torch.AddComponent<Torchelight>();
		TorchSlider slider = Make("TorchSlider", decor, Vector3.zero).AddComponent<TorchSlider>();
		slider.TorcheObj = torch;
		slider.SkinSlider = new GUISkin();
	}

	/// <summary>
	/// The parent is set before the local position and rotation, so both are relative to the
	/// parent. The rotation is reset to identity, so each object takes its parent's orientation, as
	/// the candles do under the half-turned menorah. parent must not be null, since
	/// parent.transform is read.
	/// </summary>
	static GameObject Make(string name, GameObject parent, Vector3 localPosition) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	/// <summary>
	/// The camera keeps identity local rotation, so it looks along its parent's +z.
	/// </summary>
	static Camera MakeCamera(string name, GameObject parent, Vector3 localPosition) {
		return Make(name, parent, localPosition).AddComponent<Camera>();
	}

	static GameObject Fire(GameObject parent) {
		// The flame sits 0.12 above its parent's origin and carries a Light and flickering.
		GameObject fire = Make("Fire", parent, new Vector3(0, 0.12f, 0));
		fire.AddComponent<Light>();
		fire.AddComponent<flickering>();
		return fire;
	}

	/// <summary>
	/// Sphere, Box and Capsule are the only way a collider reaches Clickables, so a collider added
	/// directly with AddComponent is invisible to Player.
	/// </summary>
	static SphereCollider Sphere(GameObject go, float radius) {
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		Clickables.Add(c);
		return c;
	}

	static BoxCollider Box(GameObject go, Vector3 size) {
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		Clickables.Add(c);
		return c;
	}

	static CapsuleCollider Capsule(GameObject go, float radius, float height) {
		CapsuleCollider c = go.AddComponent<CapsuleCollider>();
		c.radius = radius;
		c.height = height;
		Clickables.Add(c);
		return c;
	}

	/// <summary>
	/// The object is named after the id and the button's id is the same string, so Player can find
	/// it by name and GameMenu can match it by id. constant is true only for the open button and
	/// the two game-menu buttons, and every button gets a 0.35 sphere.
	/// </summary>
	static MainMenuButtonScript MenuButton(string id, GameObject parent, Vector3 localPosition, Camera camera, bool constant) {
		GameObject go = Make(id, parent, localPosition);
		Sphere(go, 0.35f);
		go.AddComponent<Renderer>();
		MainMenuButtonScript button = go.AddComponent<MainMenuButtonScript>();
		button.id = id;
		button.targetCamera = camera;
		button.isConstant = constant;
		return button;
	}

	static MainMenuScript.MainMenuSwappable Swappable(GameObject go) {
		MainMenuScript.MainMenuSwappable swappable = new MainMenuScript.MainMenuSwappable();
		swappable.gameObject = go;
		swappable.English = new Texture2D(128, 64);
		swappable.Hebrew = new Texture2D(128, 64);
		return swappable;
	}

	/// <summary>
	/// A count of 0 gives an empty array; each texture is a separate new object.
	/// </summary>
	static Texture2D[] Textures(int count, int width, int height) {
		Texture2D[] textures = new Texture2D[count];
		for (int i = 0; i < count; i++) {
			textures[i] = new Texture2D(width, height);
		}
		return textures;
	}

	/// <summary>
	/// The set has one option per id, in the given order, so the four-id calls above give four
	/// options each.
	/// </summary>
	static ColorSet Colours(params string[] ids) {
		ColorSet set = new ColorSet();
		set.colors = new ColorOption[ids.Length];
		for (int i = 0; i < ids.Length; i++) {
			set.colors[i] = new ColorOption();
			set.colors[i].id = ids[i];
			set.colors[i].color = Colour(ids[i]);
		}
		return set;
	}

	/// <summary>
	/// Any id not listed falls to the default (1, 1, 0), which is also how "yellow" gets its
	/// colour; a misspelt id therefore turns yellow without any error.
	/// </summary>
	static Color Colour(string id) {
		switch (id) {
			case "orange": return new Color(1, 0.5f, 0);
			case "gray": return new Color(0.5f, 0.5f, 0.5f);
			case "pink": return new Color(1, 0.6f, 0.8f);
			case "purple": return new Color(0.5f, 0, 0.5f);
			case "green": return new Color(0, 0.8f, 0);
			case "white": return new Color(1, 1, 1);
			case "brown": return new Color(0.55f, 0.27f, 0.07f);
			case "blue": return new Color(0, 0, 1);
			case "red": return new Color(1, 0, 0);
			default: return new Color(1, 1, 0);
		}
	}

	/// <summary>
	/// View and Place build the same position-and-rotation pair, each for the type its users
	/// expect.
	/// </summary>
	static MainCameraScript.CameraPosition View(float x, float y, float z, float rx, float ry, float rz) {
		MainCameraScript.CameraPosition view = new MainCameraScript.CameraPosition();
		view.position = new Vector3(x, y, z);
		view.rotation = new Vector3(rx, ry, rz);
		return view;
	}

	static PositionAndRotation Place(float x, float y, float z, float rx, float ry, float rz) {
		PositionAndRotation place = new PositionAndRotation();
		place.position = new Vector3(x, y, z);
		place.rotation = new Vector3(rx, ry, rz);
		return place;
	}
}
