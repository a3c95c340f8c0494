/*
 * Runs the candle-lighting step. The player taps the shamash to activate it, may open the
 * blessings book, and then lights the day's candles with the interactive shamash, from the highest
 * slot down. Progress moves through audio-end, fade and timer callbacks. Each waiting phase is a
 * listeningState value, and its setter attaches only that phase's input handlers. Static flags let
 * the shamash introduction and the parental warning play only on the first pass, and lighting the
 * last candle moves on to scene 4.
 */
using System;
using UnityEngine;

public class Scene3Nav : BaseSceneNav
{

	MainCameraScript mainCamera;
	MenorahCandle targetMenorahCandle;
	ShamashInteractiveScript shamashInteractive;

	bool TESTING = false;

	int candleNeededToLight;

	/// <summary>
	/// These are static, so they outlive this instance and keep their values when the scene is
	/// built and started again.
	/// </summary>
	static bool hasGivenParentalWarning = false;
	static bool hasIntroducedShamash = false;



	public Scene3Nav (NavInfo _navInfo) : base (_navInfo)
	{
		mainCamera = navInfo.MainScripts.mainCamera;
	}
		
	public static event Action<string> OnAudioEvent;

	override public void StartScene()
	{
		shamashInteractive = navInfo.MainScripts.shamashInteractive;

		for(int i = 0; i < navInfo.MainScripts.menorahCandles.Length;i++) {
			navInfo.MainScripts.menorahCandles[i].touchable = true;
		}

		navInfo.HUDGameObjects.SpinnerSlices.SetActive(false);

		if(TESTING) {
			navInfo.currentDayOfChanukah = 6;
			mainCamera.setToPosition(mainCamera.cameraPositions.Closeup);
			navInfo.MainGameObjects.Menorah.SetActive(true);
			navInfo.MainAnimators.menorahAnimator.Play("LightIntro");

			if(!hasIntroducedShamash)
			{
				navInfo.audioManager.PlaySequence(new string[]{"1d"},3, introToShamashActivation);
				navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", 1);
				navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
				hasIntroducedShamash = true;
			} else {

				navInfo.audioManager.PlaySequence(new string[]{"15-short"}, 5, waitForShamashActivate);
				navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", 2);
				navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
			}


		} else {
			// On the first visit, clip 1d plays with animator option 1, and
			// introToShamashActivation then plays 15. Later visits go straight to 15-short with
			// option 2.
			if(!hasIntroducedShamash) {
				navInfo.audioManager.PlaySequence(new string[]{"1d"},3, introToShamashActivation);
				navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", 1);
				navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
				hasIntroducedShamash = true;
			} else {
				navInfo.audioManager.PlaySequence(new string[]{"15-short"}, 5, waitForShamashActivate);
				navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", 2);
				navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
			}
		}


	}

	override public void EndScene() {
		// Assigning NONE detaches every handler the setter may have added, so input stops reaching
		// this instance once the scene ends.
		listeningState = LISTENING_STATE.NONE;
		for(int i = 0;i < navInfo.MainScripts.menorahCandles.Length;i++) {
			navInfo.MainScripts.menorahCandles[i].touchable = false;
		}
	}

	LISTENING_STATE _listeningState = LISTENING_STATE.NONE;

	/// <summary>
	/// Each assignment first removes every handler any state could have attached (removing one that
	/// isn't attached does nothing). It then resets the interactive shamash and the hazer, and
	/// attaches only the new state's handlers. Handlers therefore never stack when a state is set
	/// twice, and states with no case, INTRO and NONE, leave input off. The setter uses
	/// shamashInteractive, which StartScene assigns, so it must not run before StartScene.
	/// </summary>
	LISTENING_STATE listeningState {
		get { return _listeningState;}
		set {
			_listeningState = value;

			MenorahShamashScript.OnTouched -= shamashActivated;
			MenorahCandle.OnTouched -= menorahCandleTouched;
			ShamashInteractiveScript.OnCorrectPlacement -= onCorrectCandle;
			ShamashInteractiveScript.OnWrongPlacement -= onWrongCandle;

			MenorahShamashScript.OnTouched -= startLighting;

			BookInHandScript.OnTouched -= expandBook;
			BackButtonScript.OnTouched -= closeBook;
			MenorahShamashScript.OnTouched -= startLightingWhileBook;

			shamashInteractive.state = ShamashInteractiveScript.STATE.NONE;
			navInfo.MainScripts.shamashMenorah.hazer.SetActive(false);

			switch(_listeningState) {
			case LISTENING_STATE.WAITFORSHAMASH_ACTIVATE:
				MenorahShamashScript.OnTouched += shamashActivated;
				MenorahCandle.OnTouched += menorahCandleTouched;
				navInfo.MainScripts.shamashMenorah.hazer.SetActive(true);
				break;
			case LISTENING_STATE.WAITFORBOOK:
				MenorahShamashScript.OnTouched += startLightingWhileBook;
				BookInHandScript.OnTouched += expandBook;
				break;
			case LISTENING_STATE.BOOK:
				BackButtonScript.OnTouched += closeBook;
				break;
			case LISTENING_STATE.WAITFORSHAMASH_LIGHTING:
				MenorahShamashScript.OnTouched += startLighting;
				MenorahCandle.OnTouched += menorahCandleTouched;
				break;
			case LISTENING_STATE.LIGHTING:
				shamashInteractive.state = ShamashInteractiveScript.STATE.START;
				ShamashInteractiveScript.OnCorrectPlacement += onCorrectCandle;
				ShamashInteractiveScript.OnWrongPlacement += onWrongCandle;
				break;
			}
		}
	}

	void introToShamashActivation() {
		navInfo.audioManager.PlaySequence(new string[]{"15"}, 5, waitForShamashActivate);
		navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
	}

	void menorahCandleTouched() {
		// The state is read here before it is cleared below. The candle handler is attached in
		// both WAITFORSHAMASH_ACTIVATE and WAITFORSHAMASH_LIGHTING, and each reply returns to the
		// phase it came from.
		if(listeningState == LISTENING_STATE.WAITFORSHAMASH_ACTIVATE) {
			navInfo.audioManager.PlaySequence(new string[]{"16"}, 5, waitForShamashActivate);
		} else {
			navInfo.audioManager.PlaySequence(new string[]{"27"}, 8, waitForShamashLight);
		}

		navInfo.MainAnimators.menorahAnimator.SetTrigger("IsWrong");
		listeningState = LISTENING_STATE.NONE;

	}

	void waitForShamashActivate() {
		listeningState = LISTENING_STATE.WAITFORSHAMASH_ACTIVATE;
	}

	void shamashActivated() {
		AnalyticsHelper.SendScreen(AnalyticsHelper.SCREEN_ACTIVATE_SHAMASH);
		listeningState = LISTENING_STATE.NONE;

		//show firey shamash
		navInfo.MainScripts.shamashMenorah.fire.SetActive(true);
		if(OnAudioEvent != null) {
			OnAudioEvent(AudioEffectNames.CANDLE_LIGHT);
		}

		// The first activation plays warning 26 with option 1, and waitForBook() adds MoveOn after
		// it. Later activations use option 2 and call waitForBook(false) directly.
		if(!hasGivenParentalWarning) {
			navInfo.audioManager.PlaySequence(new string[]{"26"}, 8, waitForBook);
			navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", 1);
			navInfo.MainAnimators.menorahAnimator.SetTrigger("IsComplete");
			hasGivenParentalWarning = true;
		} else {
			navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", 2);
			navInfo.MainAnimators.menorahAnimator.SetTrigger("IsComplete");
			waitForBook(false);

		}
	}


	void waitForBook() {
		waitForBook(true);
	}


	void waitForBook(bool fromWarning) {
		navInfo.audioManager.PlaySequence(new string[]{"15-light"}, 8, waitForBookReady); 
		navInfo.MainGameObjects.BookContainer.SetActive(true);
		navInfo.MainScripts.book.visibleState = BookScript.VISIBLE_STATE.Hand;

		// Input stays off during the 15-light prompt. waitForBookReady then accepts either a book
		// tap or a shamash tap.
		listeningState = LISTENING_STATE.NONE;
		if(fromWarning) {
			navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
		}
	}

	void waitForBookReady() {
		listeningState = LISTENING_STATE.WAITFORBOOK;
	}

	void expandBook() {
		AnalyticsHelper.SendScreen(AnalyticsHelper.SCREEN_BRACHOT);
		AnalyticsHelper.SendBrachaOrShamashChoice(AnalyticsHelper.BRACHAORSHAMASH_CHOICE_BRACHA);
		// prepBook is the fade's first callback. It swaps the menorah and game menu for the
		// blessings book.
		FadeEffect.doFade(prepBook, null, 0.5f, 0.5f, FadeEffect.COLORTYPE_WHITE);

	}

	void prepBook() {

		navInfo.MainGameObjects.Menorah.SetActive(false);
		navInfo.MainGameObjects.GameMenu.SetActive(false);

		navInfo.MainScripts.book.navInfo = navInfo;
		navInfo.MainScripts.book.visibleState = BookScript.VISIBLE_STATE.Brachot;
		listeningState = LISTENING_STATE.BOOK;
		navInfo.audioManager.PlaySequence(new string[]{"17"}, 6, startBook); 
	}

	void startBook() {
		navInfo.audioManager.StopSequence(AudioManager.CHANNEL_MUSIC);
		navInfo.MainScripts.book.startBrachot();
	}

	void closeBook() {
		FadeEffect.doFade(returnFromBook, null, 0.5f, 0.5f, FadeEffect.COLORTYPE_WHITE);
	}


	void returnFromBook() {
		navInfo.MainScripts.book.visibleState = BookScript.VISIBLE_STATE.None;

		navInfo.MainGameObjects.Menorah.SetActive(true);
		navInfo.MainGameObjects.GameMenu.SetActive(true);

		navInfo.MainScripts.book.close();
		// Input stays off during the 25-light clip. bookClosed then waits for the shamash tap that
		// starts lighting.
		listeningState = LISTENING_STATE.NONE;
		navInfo.MainAnimators.menorahAnimator.Play("25");
		navInfo.audioManager.PlaySequence(new string[]{"25-light"}, 8, bookClosed); 
	}

	/// <summary>
	/// Handles a shamash tap while the book is still in hand. It logs the shamash choice and hides
	/// the book, so the blessings are skipped.
	/// </summary>
	void startLightingWhileBook() {
		AnalyticsHelper.SendBrachaOrShamashChoice(AnalyticsHelper.BRACHAORSHAMASH_CHOICE_SHAMASH);
		navInfo.MainScripts.book.visibleState = BookScript.VISIBLE_STATE.None;
		startLighting();
	}

	void bookClosed() {
		navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
		waitForShamashLight();

	}

	void waitForShamashLight() {
		listeningState = LISTENING_STATE.WAITFORSHAMASH_LIGHTING;
	}

	void startLighting() {

		AnalyticsHelper.SendScreen(AnalyticsHelper.SCREEN_CANDLES_LIGHT);
		navInfo.audioManager.PlaySequence(new string[]{AudioEffectNames.MUSIC_HANEIROT}, 14, AudioManager.CHANNEL_MUSIC);
		navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");

		navInfo.MainScripts.shamashMenorah.fire.SetActive(false);


		navInfo.MainGameObjects.ShamashOnMenorah.SetActive(false);
		navInfo.MainGameObjects.ShamashInteractive.SetActive(true);
		navInfo.MainScripts.shamashInteractive.fire.SetActive(true);
		// Lighting counts down from the day. On day 6, menorahCandles[5] is lit first and
		// menorahCandles[0] last.
		candleNeededToLight = navInfo.currentDayOfChanukah;
		setupCurrentTargetCandle();

		navInfo.MainGameObjects.BookContainer.SetActive(false);


		listeningState = LISTENING_STATE.LIGHTING;

	}

	void setupCurrentTargetCandle() {
		// The index is one less than the count, so candleNeededToLight must be between 1 and the
		// number of menorah candles.
		targetMenorahCandle = navInfo.MainScripts.menorahCandles[candleNeededToLight-1];
		shamashInteractive.targetCandle = targetMenorahCandle;
		targetMenorahCandle.signaler.SetActive(true);

		Debug.Log("ACTIVATED: " + candleNeededToLight);
	}



	void onCorrectCandle() {
		// The clip name is 40 plus the number of candles lit so far, computed before the
		// decrement. On day 6 the first candle gives 40+(6-6+1)=41, and the last (needed 1) gives
		// 46.
		int targetIDX = 40 + (navInfo.currentDayOfChanukah - candleNeededToLight + 1);
		targetMenorahCandle.fire.SetActive(true);
		targetMenorahCandle.signaler.SetActive(false);
		Debug.Log(candleNeededToLight + " " + navInfo.currentDayOfChanukah + " " + targetIDX);
		// Stays null until setupCurrentTargetCandle names the next target after the clip ends.
		shamashInteractive.targetCandle = null; 

		navInfo.MainScripts.coinHolder.addCoins(1);
		if(OnAudioEvent != null) {
			OnAudioEvent(AudioEffectNames.CANDLE_LIGHT);
		}

		candleNeededToLight -= 1;

		// If candles remain, the clip leads to the next target. On the last candle the music stops
		// and the clip leads to finished.
		if(candleNeededToLight > 0)
		{
			navInfo.audioManager.PlaySequence(new string[]{targetIDX.ToString()}, 11, AudioManager.CHANNEL_AUX, setupCurrentTargetCandle);
		} else {
			navInfo.audioManager.StopSequence(AudioManager.CHANNEL_MUSIC);
			navInfo.audioManager.PlaySequence(new string[]{targetIDX.ToString()}, 11, AudioManager.CHANNEL_AUX, finished);

		}
	}

	void finished() {

		navInfo.MainScripts.coinHolder.addCoins(3);
		navInfo.MainScripts.shamashMenorah.fire.SetActive(true);
		navInfo.MainGameObjects.ShamashOnMenorah.SetActive(true);
		navInfo.MainGameObjects.ShamashInteractive.SetActive(false);
		navInfo.MainScripts.shamashInteractive.fire.SetActive(false);


		navInfo.mainNav.changeScene(4);
		
	}


	/// <summary>
	/// An int from 1 to 6 that picks the animation and the 10-wrong clip. Input is off until
	/// resumeLighting sets LIGHTING again, and that also puts the shamash back to START with the
	/// same target candle.
	/// </summary>
	void onWrongCandle() {
		int animationIDX = UnityEngine.Random.Range(1,7);
		listeningState = LISTENING_STATE.NONE;
		navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", animationIDX);
		navInfo.MainAnimators.menorahAnimator.SetTrigger("IsWrong");
		navInfo.audioManager.PlaySequence(new string[]{"10-wrong-" + animationIDX},4,resumeLighting);
	}

	void resumeLighting() {
		listeningState = LISTENING_STATE.LIGHTING;
	}



	enum LISTENING_STATE {
		INTRO,
		WAITFORSHAMASH_ACTIVATE,
		WAITFORBOOK,
		BOOK,
		WAITFORSHAMASH_LIGHTING,
		LIGHTING,
		NONE
	}

}
