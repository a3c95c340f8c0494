/*
 * Drives the flip book. The visibility state switches between the closed book in hand, the
 * blessings view and the songs view, and chooses the Ashkenazi or Sephardi book model by language.
 * gotoSection turns to a section's page, shows the matching buttons, starts that section's
 * narration and hooks audioUpdate to playback ticks. audioUpdate then flips pages as the narration
 * passes each page's timing. startBrachot chains the three blessings by passing nextBrocha as the
 * completion callback. visibleState must be set before gotoSection, because setting it chooses
 * currentBook.
 */
using UnityEngine;

public class BookScript : MonoBehaviour
{
    /// <summary>
    /// Section numbers used by gotoSection. Each one indexes the page table directly, and the
    /// narration name table at one less.
    /// </summary>
    public const int TOC = 0;
    public const int BRACHOT_LEHADLIK = 1;
    public const int BRACHOT_SHASA = 2;
    public const int BRACHOT_SHECHECHIYANU = 3;
    public const int SONGS_HANEIROT = 4;
    public const int SONGS_MAOZTZUR = 5;
    public const int SONGS_SEVIVON_SHAM = 6;
    public const int SONGS_SEVIVON_POH = 7;

    public GameObject backButton;
    public GameObject indexButton;
    public GameObject bookInHand;
    public GameObject ashkenaziGO;
    public GameObject sefardiGO;
    public GameObject chanukahGO;
    
    public GameObject songButtons;

    public GameObject audioToggle;

    /// <summary>
    /// Per-page flip times; audioUpdate reads the entry at currentBrachotIndex, which gotoSection
    /// sets from the book page number.
    /// </summary>
    public PageInfo[] brachot;

	[System.Serializable]
    public class PageInfo
    {
        /// <summary>
        /// Narration time at which to flip past this page; 0 means no automatic flip.
        /// </summary>
        public float timing = 0;
        /// <summary>
        /// A negative value means no separate Ashkenazi time, so timing is used for that language
        /// as well.
        /// </summary>
        public float ashkenaziTiming = -1;
    }

    /// <summary>
    /// Must be assigned before gotoSection runs, because gotoSection reaches the audio manager
    /// through it without a null check.
    /// </summary>
    [HideInInspector]
    public NavInfo navInfo;

    public enum VISIBLE_STATE {Hand, Brachot, None, Songs};
    VISIBLE_STATE _visibleState;

    MegaBookBuilder currentBook;
    /// <summary>
    /// Index into brachot of the page whose timing is awaited next.
    /// </summary>
    int currentBrachotIndex = 0;
    int currentSection = 0;
        
    void Awake()
    {
        // Starts with every control and both book models hidden.
        visibleState = VISIBLE_STATE.None;
    }

    public VISIBLE_STATE visibleState
    {
        get
        {
            return _visibleState;
        }
        set
        {
			// Each change first hides all controls and both book models and unhooks audioUpdate,
			// so each state turns on only what it needs.
			Debug.Log(value);
            bookInHand.SetActive(false);
            indexButton.SetActive(false);
            ashkenaziGO.SetActive(false);
            sefardiGO.SetActive(false);
            backButton.SetActive(false);
            songButtons.SetActive(false);
            audioToggle.SetActive(false);
            chanukahGO.SetActive(false);
			AudioChannel.playbackUpdate -= audioUpdate;
	
            switch (value)
            {
                case VISIBLE_STATE.Hand:
                    {
                        bookInHand.SetActive(true);
                    }
                    break;

                case VISIBLE_STATE.Brachot:
                case VISIBLE_STATE.Songs:
                    {
                        // The Ashkenazi language selects the Ashkenazi book; every other language uses the
                        // Sephardi one.
                        if (MainNav.currentLanguage == MainNav.LANGUAGE_ENGLISH_ASHKENAZI)
                        {
                            ashkenaziGO.SetActive(true);
                            currentBook = ashkenaziGO.GetComponent(typeof(MegaBookBuilder)) as MegaBookBuilder;
                        }
                        else
                        {
                            sefardiGO.SetActive(true);
                            currentBook = sefardiGO.GetComponent(typeof(MegaBookBuilder)) as MegaBookBuilder;
                        }
                            
                        //randomize seed to get a new vertex generation
                        currentBook.seed = System.Environment.TickCount;
                        
						//randomize seed to get a new flex vertex generation
                        currentBook.Flex_RandomSeed = System.Environment.TickCount;

                        // Blessings open on page 2 and songs on page 1, both without animation;
                        // only the songs view shows the song buttons.
                        if (value == VISIBLE_STATE.Brachot)
                        {
                            currentBook.SetPage(2, true);
                        }
                        else
                        {
                            currentBook.SetPage(1, true);
                            songButtons.SetActive(true);
                        }
                        backButton.SetActive(true);
                    }
                    break;

            }

            _visibleState = value;
        }
    }

    /// <summary>
    /// Hides the book container and the HUD back button; does nothing if navInfo was never set.
    /// </summary>
    public void close()
    {
        if (navInfo != null)
        {
            navInfo.MainGameObjects.BookContainer.SetActive(false);
            navInfo.HUDGameObjects.BackButton.SetActive(false);
        }
    }

	/// <summary>
	/// True from the second-to-last page on: with 20 pages, from page 18.
	/// </summary>
	public bool isLastPage()
	{
		if (currentBook.GetPage() >= currentBook.GetPageCount()-2) {
			return true;
		}
		return false;
	}

    /// <summary>
    /// Plays the first blessing at once, and nextBrocha moves on to the next two as each narration
    /// ends.
    /// </summary>
    public void startBrachot()
    {
        gotoSection(BookScript.BRACHOT_LEHADLIK, nextBrocha, true);
    }

	/// <summary>
	/// Runs on every playback tick. It flips at most one page per tick and advances the index, so
	/// pages follow the narration in order.
	/// </summary>
	void audioUpdate(float audioTime, int audioChannelIndex)
    {
        if (currentBrachotIndex < brachot.Length)
        {
            float timing;
            // The Ashkenazi time is used only when it is set and Ashkenazi is the language.
            if (brachot[currentBrachotIndex].ashkenaziTiming >= 0 && MainNav.currentLanguage == MainNav.LANGUAGE_ENGLISH_ASHKENAZI)
            {
                timing = brachot[currentBrachotIndex].ashkenaziTiming;
            }
            else
            {
                timing = brachot[currentBrachotIndex].timing;
            }
            // A zero timing never flips, so the index stops there until gotoSection resets it.
            if (timing != 0 && audioTime >= timing)
            {
				Debug.Log("CURRENT: " + timing + " AUDIO TIME: " + audioTime + " CURRENT PAGE: " + currentBrachotIndex);
                currentBook.NextPage();
                currentBrachotIndex++;
            }
        }
    }

    public void gotoSection(int targetSection)
    {
        gotoSection(targetSection, null, false);
    }

    public void gotoSection(int targetSection, System.Action callbackAfter, bool immediately)
    {
        // Book page for each section; for example, section 4 opens page 16.
        int[] pages = new int[] { 1, 2, 8, 12, 16, 17, 18, 19 };
        int narrationLanguage = MainNav.currentLanguage;
		// Narration clip names, indexed by section minus one, because section 0, the index, has no
		// clip.
		string[] names = new string[] { "18", "220", "221", "Hanerot-Halalu", "Maoz-tzur", "Sevivon-Sham", "Sevivon-Po" };
        // Hebrew is narrated with the Sephardi recordings.
        if (MainNav.currentLanguage == MainNav.LANGUAGE_HEBREW)
        {
            narrationLanguage = MainNav.LANGUAGE_ENGLISH_SEFARDI;
        }
        currentBook.SetPage(pages[targetSection], immediately);
        // In the songs view, song pages show the index button, and the index page shows the audio
        // toggle instead.
        if (visibleState == VISIBLE_STATE.Songs && targetSection != BookScript.TOC)
        {
            indexButton.SetActive(true);
            audioToggle.SetActive(false);
        }
        else
        {
            indexButton.SetActive(false);
            if (visibleState == VISIBLE_STATE.Songs)
            {
                audioToggle.SetActive(true);
            }
        }
        // Page N's flip time is brachot[N-1]; for example, section 2 opens page 8, so entry 7 is
        // awaited next.
        currentBrachotIndex = pages[targetSection] -1;
        int sceneNumber;
        // The shared toggle state chooses scene 12's clips, with the voice, or scene 14's, music alone.
        if (AudioButtonScript.toggled)
        {
            sceneNumber = 12;
        }
        else
        {
            sceneNumber = 14;
        }
        // Every section except 0 has narration; the index page stops the main channel instead.
        if (targetSection == BookScript.BRACHOT_LEHADLIK || targetSection == BookScript.BRACHOT_SHASA || targetSection == BookScript.BRACHOT_SHECHECHIYANU || targetSection == BookScript.SONGS_HANEIROT || targetSection == BookScript.SONGS_MAOZTZUR || targetSection == BookScript.SONGS_SEVIVON_SHAM || targetSection == BookScript.SONGS_SEVIVON_POH)
        {
            // For example, section 3 plays names[2]; callbackAfter is passed to the audio manager
            // with the clip.
            navInfo.audioManager.PlaySequence(new string[] {names[targetSection - 1]}, sceneNumber, AudioManager.CHANNEL_MAIN, callbackAfter, narrationLanguage);
        }
        else
        {
            navInfo.audioManager.StopSequence(AudioManager.CHANNEL_MAIN);
        }
        currentSection = targetSection;
		// Removing before adding keeps exactly one subscription when gotoSection is called
		// repeatedly.
		AudioChannel.playbackUpdate -= audioUpdate;
		AudioChannel.playbackUpdate += audioUpdate;
    }

    /// <summary>
    /// Completion callback: section 1 leads to 2 and 2 leads to 3; after section 3 nothing follows,
    /// which ends the chain.
    /// </summary>
    void nextBrocha()
    {
        if (currentSection == BookScript.BRACHOT_LEHADLIK)
        {
            gotoSection(BookScript.BRACHOT_SHASA, nextBrocha, false);
        }
        else if (currentSection == BookScript.BRACHOT_SHASA)
        {
            gotoSection(BookScript.BRACHOT_SHECHECHIYANU, nextBrocha, false);
        }
    }
}
