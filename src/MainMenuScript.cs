/*
 * Drives the main menu by listening to every button's id, opening and collapsing the main button
 * group and the language sub-group, and swapping the toggle textures. Choosing a language writes
 * the shared MainNav.currentLanguage, closes the sub-group and retextures the language-dependent
 * objects. Other ids send analytics and raise the static audio, credits and songs events for other
 * scripts.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{

	public Camera menuCamera;

	public float marginX;
	public float marginY;

	public MainMenuButtonScript[] buttons;
	public MainMenuButtonScript[] languageButtons;

	public MainMenuButtonScript openButton;
	public MainMenuButtonScript languageOpenButton;
	public Texture2D openTexture;
	public Texture2D closeTexture;
	public Texture2D[] languageClosed;
	public Texture2D[] languageOpened;
	public Texture2D[] languageSelection;

	public MainMenuSwappable[] swappables;

	private bool _isOpened;
	private bool _languageIsOpened;

	[System.Serializable]
	public class MainMenuSwappable
	{
		public GameObject gameObject;

		public Texture2D English;
		public Texture2D Hebrew;
	}

	/// <summary>
	/// Static, so a language chosen once keeps its icon index for later menu instances as well.
	/// </summary>
	private static bool hasChangedLanguage = false;

	public static event System.Action<string> OnAudioEvent;
	public static event System.Action OnCredits;
	public static event System.Action OnSongs;
	
	void Awake()
	{
		
	}

	// Use this for initialization
	void Start()
	{
		initSwappables();
		// Both groups start collapsed with no animation.
		toggleButtons(false, true);
		toggleLanguageButtons(false, true);
	}

	private void initSwappables()
	{
		foreach(MainMenuSwappable swappable in swappables) {
			// Only HEBREW selects the Hebrew texture. SEFARDI and ASHKENAZI both use the English
			// one.
			swappable.gameObject.renderer.sharedMaterial.SetTexture("_MainTex", MainNav.currentLanguage == LanguageCode.HEBREW ? swappable.Hebrew : swappable.English);
		}
	}

	void OnEnable()
	{
		// Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled or destroyed
		// menu from handling touches through the static event.
		MainMenuButtonScript.OnTouched += buttonTouched;
	}
	
	void OnDisable()
	{
		MainMenuButtonScript.OnTouched -= buttonTouched;
	}

	void Update()
	{
		// Keeps the camera offset in proportion to screen width, e.g. marginX 2 at aspect 1.5
		// gives x = 3. The z coordinate is set to 0.
		menuCamera.transform.localPosition = new Vector3(marginX * menuCamera.aspect, marginY);
	}

	private void buttonTouched(string id)
	{
		Debug.Log(id);
		// Unknown ids fall through and do nothing.
		switch (id)
		{
			case "parents":
				AnalyticsHelper.SendScreen(AnalyticsHelper.SCREEN_PARENTS);
				// A web player build opens a new browser window through page script, and other
				// builds hand the address to the system.
				if(Application.isWebPlayer) {
					Application.ExternalEval("window.open('http://www.maker.example/parents-guide/','_blank')");
				}
				else {
					Application.OpenURL("http://www.maker.example/parents-guide/");
				}
				break;
			case "openclose":
				// The setter does the animation work, and the audio cue then reflects the new
				// state.
				isOpened = !_isOpened;
				if (OnAudioEvent != null) {
					if (_isOpened) {
						OnAudioEvent(AudioEffectNames.MAINMENU_OPEN);
					}
					else {
						OnAudioEvent(AudioEffectNames.MAINMENU_CLOSE);
					}
				}
				break;
			case "language":
				languageIsOpened = !_languageIsOpened;
				break;
			case "language-sefardi":
				AnalyticsHelper.SendLanguageChange(AnalyticsHelper.LANGUAGE_SEPHARDI);
				MainNav.currentLanguage = LanguageCode.SEFARDI;
				hasChangedLanguage = true;
				// Closing through the setter redraws the language icon and the swappables with the
				// new language.
				languageIsOpened = false;
				break;
			case "language-ashkenazi":
				AnalyticsHelper.SendLanguageChange(AnalyticsHelper.LANGUAGE_ASHKENAZI);
				MainNav.currentLanguage = LanguageCode.ASHKENAZI;
				hasChangedLanguage = true;
				languageIsOpened = false;
				break;
			case "language-hebrew":
				AnalyticsHelper.SendLanguageChange(AnalyticsHelper.LANGUAGE_HEBREW);
				MainNav.currentLanguage = LanguageCode.HEBREW;
				hasChangedLanguage = true;
				languageIsOpened = false;
				break;
			case "credits":
				AnalyticsHelper.SendScreen(AnalyticsHelper.SCREEN_CREDITS);
				if (OnCredits != null) {
					OnCredits();
				}
				break;
			case "songs":
				AnalyticsHelper.SendScreen(AnalyticsHelper.SCREEN_SONGBOOK);
				if (OnSongs != null) {
					OnSongs();
				}
				break;
		}
	}

	public bool isOpened {
		get {
			return _isOpened;
		}
		set {
			_isOpened = value;
			// Closing the main menu also collapses the language group instantly. Setting the field
			// directly skips the language setter's animated close.
			if (!_isOpened) {
				_languageIsOpened = false;
				toggleLanguageButtons(false, true);
				toggleButtons(false, false);
			}
			else {
				toggleButtons(true, false);
			}
		}
	}

	public bool languageIsOpened {
		get {
			return _languageIsOpened;
		}
		set {
			_languageIsOpened = value;
			if (!_languageIsOpened) {
				toggleLanguageButtons(false, false);
			}
			else {
				toggleLanguageButtons(true, false);
			}
		}
	}

	private void toggleButtons(bool flag, bool immediately)
	{
		foreach(MainMenuButtonScript button in buttons) {
			if (!flag) {
				button.close(immediately);
			}
			else {
				button.open(immediately);
			}
		}
		if (flag) {
			openButton.renderer.sharedMaterial.SetTexture("_MainTex", openTexture);
		}
		else {
			openButton.renderer.sharedMaterial.SetTexture("_MainTex", closeTexture);
		}
	}

	private void toggleLanguageButtons(bool flag, bool immediately)
	{
		// Index 0 stays in use until a language is picked. After that, SEFARDI, ASHKENAZI and
		// HEBREW map to 1, 2 and 3, so both texture arrays need at least four entries.
		int currentLanguageIndex = 0;
		foreach(MainMenuButtonScript button in languageButtons) {
			if (!flag) {
				button.close(immediately);
			}
			else {
				button.open(immediately);
			}
		}
		if (hasChangedLanguage) {
			switch (MainNav.currentLanguage)
			{
				case LanguageCode.SEFARDI:
					currentLanguageIndex = 1;
					break;
				case LanguageCode.ASHKENAZI:
					currentLanguageIndex = 2;
					break;
				case LanguageCode.HEBREW:
					currentLanguageIndex = 3;
					break;
			}
		}
		if (flag) {
			languageOpenButton.renderer.sharedMaterial.SetTexture("_MainTex", languageOpened[currentLanguageIndex]);
		}
		else {
			languageOpenButton.renderer.sharedMaterial.SetTexture("_MainTex", languageClosed[currentLanguageIndex]);
		}
		initSwappables();
	}
}
