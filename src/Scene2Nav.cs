/*
 * Runs one round of candle placing. The player sets a day on a spinner, then drops a dreidel whose
 * result sets a candle colour, then picks that colour from the HUD candles, once for each candle
 * of the day. StartScene attaches handlers to static events on the spin button, wheel, dreidel and
 * HUD candles, and EndScene detaches each of them. From then on, control moves only through those
 * events and through audio, fade and timer callbacks, with each handler starting the next step.
 * State shared between steps sits on navInfo (day, candle index, colour to place), plus the colour
 * options and the last wrong candle held here.
 */
using System;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core.Easing;

public class Scene2Nav : BaseSceneNav
{

	/// <summary>
	/// Refilled from navInfo.getNewColorOptions on each dreidel drop and passed to
	/// ArrayUtils.Shuffle in prepCandles. Entry i feeds HUD candle i, so it must hold at least as
	/// many entries as userCandles.
	/// </summary>
	ColorOption[] currentColorOptions;
	MenorahCandle[] menorahCandles;

	MainCameraScript mainCamera;
	/// <summary>
	/// Kept so that wrongPart2, which runs later from an audio callback, can still name the colour
	/// that was placed wrongly.
	/// </summary>
	ColorOption wrongCandle;

	bool TESTING = false;

	public Scene2Nav (NavInfo _navInfo) : base (_navInfo)
	{
		
	}

	public static event Action<string> OnAudioEvent;

	override public void StartScene() {

		// The events are static, so each handler attached here keeps this instance reachable and
		// called until EndScene removes it.
		SpinItButton.OnClicked += doSpin;
		SpinnerInteractiveWheel.OnChosen += spinFinished;
		SpinnerInteractiveWheel.OnShowActive += toggleSpinner;

		UserCandles.OnCorrectPlacement += onCorrectPlacement;
		UserCandles.OnWrongPlacement += onWrongPlacement;
		UserCandles.OnTappedColor += onTappedColorCandle;

		DreidelScript.DoDrop += dropDreidel;
		DreidelScript.DropFinished += finishedDrop;
		DreidelScript.OnTweenedIn += dreidelIn;
		DreidelScript.OnTweenedInAgain += dreidelInAgain;

		mainCamera = navInfo.MainScripts.mainCamera;
		navInfo.MainScripts.mainCamera.setToPosition(navInfo.MainScripts.mainCamera.cameraPositions.Closeup);

		// On the first visit hasPlayedScene2 is still false here, because it is only set at the
		// end of this method.
		if(navInfo.hasPlayedScene2)
		{
			navInfo.MainAnimators.menorahAnimator.Play("Jump");
			navInfo.MainScripts.mainCamera.setToPosition(navInfo.MainScripts.mainCamera.cameraPositions.Closeup);
		}



		if(TESTING) {
			mainCamera.setToPosition(mainCamera.cameraPositions.Closeup);
			navInfo.MainGameObjects.Menorah.SetActive(false);
			navInfo.MainScripts.spinnerWheel.gotoLocation(1,false);
			navInfo.currentDayOfChanukah = 3;
			navInfo.currentCandleToPlace = 0;
			currentColorOptions = navInfo.MainGameObjects.ColorSets[3].colors;
			navInfo.currentColorToPlace = currentColorOptions[2];
			navInfo.MainGameObjects.SpinnerInteractive.SetActive(false);
			prepCandles();
			dropCandles();

		} else {
			navInfo.MainGameObjects.Dreidel.SetActive(true);
			navInfo.MainGameObjects.SpinnerInteractive.SetActive(true);
			navInfo.MainScripts.spinnerWheel.state = SpinnerInteractiveWheel.STATE.RESET;
			navInfo.MainScripts.dreidel.state = DreidelScript.STATE.OFFSCREEN;
			// A nonzero day means one was already chosen. The wheel jumps to it without animating,
			// and after the day prompt showChoices offers the dreidel. Day 0 instead opens the
			// spinnable wheel at slot 1.
			if(navInfo.currentDayOfChanukah != 0) {
				navInfo.MainScripts.spinnerWheel.gotoLocation(navInfo.currentDayOfChanukah, false);
				navInfo.audioManager.PlaySequence(new string[]{"1a-" + navInfo.currentDayOfChanukah.ToString()},2, showChoices);
			} else {
				navInfo.MainScripts.spinnerWheel.gotoLocation(1,false);
				showActiveSpinner();
			}
		}

		// This is set after the showActiveSpinner call above, so the first visit hears prompt 1-e
		// and later reactivations through toggleSpinner hear 5.
		navInfo.hasPlayedScene2 = true;


	}

	override public void EndScene() {
		SpinItButton.OnClicked -= doSpin;
		SpinnerInteractiveWheel.OnChosen -= spinFinished;
		SpinnerInteractiveWheel.OnShowActive -= toggleSpinner;
		DreidelScript.DoDrop -= dropDreidel;
		DreidelScript.DropFinished -= finishedDrop;

		UserCandles.OnCorrectPlacement -= onCorrectPlacement;
		UserCandles.OnWrongPlacement -=	onWrongPlacement;
		UserCandles.OnTappedColor -= onTappedColorCandle;

		DreidelScript.OnTweenedIn -= dreidelIn;
		DreidelScript.OnTweenedInAgain -= dreidelInAgain;
	}


	void toggleSpinner() {
		showActiveSpinner();
	}

	void showActiveSpinner() {
		HideHazer();
		navInfo.MainScripts.dreidel.state = DreidelScript.STATE.OFFSCREEN;
		navInfo.MainScripts.spinnerWheel.state = SpinnerInteractiveWheel.STATE.SPINNNABLE;
		navInfo.MainGameObjects.SpinnerSpinIt.SetActive(true);

		if(navInfo.hasPlayedScene2) {
			navInfo.audioManager.PlaySequence(new string[]{"5"}, 2);
		} else {
			navInfo.audioManager.PlaySequence(new string[]{"1-e"}, 2);
		}

		AnalyticsHelper.SendScreen(AnalyticsHelper.SCREEN_SPINNER);
	}

	void showChoices() {
		navInfo.MainGameObjects.SpinnerSpinIt.SetActive(false);
		navInfo.MainScripts.dreidel.state = DreidelScript.STATE.ONSCREEN;
		navInfo.MainScripts.spinnerWheel.state = SpinnerInteractiveWheel.STATE.CHOICEABLE;
	}

	/// <summary>
	/// Hazer 0 shows at once, and MoveHazer swaps it for hazer 1 after five seconds. HideHazer
	/// clears both when the 1-f prompt ends.
	/// </summary>
	void dreidelIn() {
		navInfo.MainGameObjects.Hazers[0].SetActive(true);
		navInfo.MainScripts.genericInvoker.callInvoker(MoveHazer, 5f);
		navInfo.audioManager.PlaySequence(new string[]{"1-f"},2,HideHazer);
	}

	void MoveHazer() {
		navInfo.MainGameObjects.Hazers[0].SetActive(false);
		navInfo.MainGameObjects.Hazers[1].SetActive(true);
	}

	/// <summary>
	/// Calls cancelInvoker on the invoker that schedules MoveHazer, then hides both hazers. This
	/// runs from several steps, so either hazer may be showing at the time.
	/// </summary>
	void HideHazer() {
		navInfo.MainScripts.genericInvoker.cancelInvoker();
		navInfo.MainGameObjects.Hazers[0].SetActive(false);
		navInfo.MainGameObjects.Hazers[1].SetActive(false);
	}

	void doSpin() {
		// Random.Range with int bounds excludes the maximum, so targetDay is 1 through 8.
		int targetDay = UnityEngine.Random.Range(1,9);

		AnalyticsHelper.SendSpinnerChoose(AnalyticsHelper.SPINNERCHOOSE_RANDOM_BUTTON, targetDay);

		navInfo.MainGameObjects.SpinnerSpinIt.SetActive(false);
		navInfo.currentDayOfChanukah = targetDay;
		navInfo.MainScripts.spinnerWheel.gotoLocation(navInfo.currentDayOfChanukah, true);
		if(OnAudioEvent != null) {
			OnAudioEvent(AudioEffectNames.SPINNER_AUTO);
		}
	}


	/// <summary>
	/// Takes the day the wheel reports, and leaves the dreidel unusable until the 6a prompt ends
	/// and showChoices runs.
	/// </summary>
	void spinFinished(int targetDay) {
		navInfo.MainGameObjects.SpinnerSpinIt.SetActive(false);
		navInfo.MainScripts.spinnerWheel.state = SpinnerInteractiveWheel.STATE.NONE;
		navInfo.currentDayOfChanukah = targetDay;
		//show input
		navInfo.audioManager.PlaySequence(new string[]{"6a-" + navInfo.currentDayOfChanukah.ToString()},2, showChoices);

	}

	void dropDreidel() {
		Debug.Log("DROPPING DREIDEL");
		HideHazer();

		// Each drop draws a fresh option set. The dreidel gets it together with Random.Range(0,4),
		// an int from 0 to 3.
		currentColorOptions = navInfo.getNewColorOptions();
		navInfo.audioManager.StopSequence();
		navInfo.MainGameObjects.SpinnerInteractive.SetActive(false);
		navInfo.HUDGameObjects.SpinnerSlices.SetActive(false);
		navInfo.MainScripts.dreidel.setFaces(currentColorOptions,UnityEngine.Random.Range(0,4),navInfo.inIsrael);
		navInfo.MainScripts.dreidel.state = DreidelScript.STATE.DROP;
		mainCamera.tweenToPosition(mainCamera.cameraPositions.Dreidel,null,2.0f);

		AnalyticsHelper.SendScreen(AnalyticsHelper.SCREEN_DREIDEL);
	}

	/// <summary>
	/// The landed colour becomes the one to place. The one-second invoker delay gives the camera
	/// tween toward DreidelAbove time before the colour prompt starts.
	/// </summary>
	void finishedDrop(int targetFace, ColorOption targetColor) {
		Debug.Log("TARGET FACE: " + targetFace + " TARGET COLOR: " + targetColor.id);
		navInfo.currentColorToPlace = targetColor;
		mainCamera.tweenToPosition(mainCamera.cameraPositions.DreidelAbove);
		navInfo.MainScripts.genericInvoker.callInvoker(dreidelAbove, 1f);

	}

	void dreidelAbove() {
		navInfo.audioManager.PlaySequence(new string[]{"8-" + navInfo.currentColorToPlace.id},3,fadeIn);
	}

	/// <summary>
	/// midFade is the fade's first callback and dropCandles its second. The camera cut and candle
	/// setup are tied to the white fade, and the candles drop at its other callback.
	/// </summary>
	void fadeIn() {
		FadeEffect.doFade(midFade, dropCandles, 0.05f, 0.5f, FadeEffect.COLORTYPE_WHITE);
	}

	void midFade() {
		mainCamera.setToPosition(mainCamera.cameraPositions.Closeup);
		prepCandles();
	}

	/// <summary>
	/// Sets up one placement turn. The menorah slot at currentCandleToPlace shows a ghost of the
	/// target colour at full alpha, and each HUD candle gets one option plus that slot as its
	/// target.
	/// </summary>
	void prepCandles() {

		ArrayUtils.Shuffle(currentColorOptions);

		navInfo.HUDScripts.spinnerSlice.changeTexture(navInfo.currentDayOfChanukah);
		navInfo.HUDGameObjects.SpinnerSlices.SetActive(true);
		navInfo.MainGameObjects.Menorah.SetActive(true);
		MenorahCandle candleToLight = navInfo.MainScripts.menorahCandles[navInfo.currentCandleToPlace];
		candleToLight.setMode(MenorahCandle.MODE.GHOST, new Color(navInfo.currentColorToPlace.color.r, navInfo.currentColorToPlace.color.g, navInfo.currentColorToPlace.color.b, 1f));

		for(int i = 0; i < navInfo.HUDScripts.userCandles.Length; i++) {

			navInfo.HUDScripts.userCandles[i].initCandle(navInfo, currentColorOptions[i], candleToLight);
			Debug.Log(i + " " + currentColorOptions[i].id);
		}

		navInfo.MainGameObjects.Dreidel.SetActive(false);

		navInfo.MainAnimators.menorahAnimator.Play("WaitForDrop");

		AnalyticsHelper.SendScreen(AnalyticsHelper.SCREEN_CANDLES_PLACE);
	}


	void dropCandles() {
		// Maps the colour id to an animator option from 1 to 10, and an id not listed leaves 0.
		// Example: pink gives 3, which is set as OptionIDX1 before MoveOn fires.
		int targetColorIDX = 0;
		if (TESTING) {
			navInfo.MainAnimators.menorahAnimator.Play("PlaceCandle");
			navInfo.HUDGameObjects.UserCandlesContainer.SetActive(true);
		} else {

			switch(navInfo.currentColorToPlace.id)
			{
				case "orange":			targetColorIDX = 1; break;
				case "gray":			targetColorIDX = 2; break;
				case "pink":			targetColorIDX = 3; break;
				case "purple":			targetColorIDX = 4; break;
				case "green":			targetColorIDX = 5; break;
				case "white":			targetColorIDX = 6; break;
				case "brown":			targetColorIDX = 7; break;
				case "blue":			targetColorIDX = 8; break;
				case "red":				targetColorIDX = 9; break;
				case "yellow":			targetColorIDX = 10; break;
			}
			navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", targetColorIDX);
			navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
			navInfo.audioManager.PlaySequence(new string[]{"9-" + navInfo.currentColorToPlace.id},4);
			navInfo.HUDGameObjects.UserCandlesContainer.SetActive(true);
		}

		HideHazer();
	}

	void onWrongPlacement(ColorOption _wrongCandle) {
		wrongCandle = _wrongCandle;
		if(navInfo.currentColorToPlace.id == wrongCandle.id)
		{

		} else {
			// An int from 1 to 6 that picks both the animator branch and the matching 10-wrong
			// clip.
			int targetAnimIDX = UnityEngine.Random.Range(1,7);
			navInfo.MainAnimators.menorahAnimator.Play("PlaceCandle");
			navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", targetAnimIDX);
			navInfo.MainAnimators.menorahAnimator.SetTrigger("IsWrong");
			navInfo.audioManager.PlaySequence(new string[]{"10-wrong-" + targetAnimIDX},4,wrongPart2);
		}

	}

	/// <summary>
	/// This is the second of three chained audio steps: the wrong colour's clip, then wrongPart3
	/// with the target colour's clip, then finishWrong moves the animator on.
	/// </summary>
	void wrongPart2() {
		navInfo.MainAnimators.menorahAnimator.Play("10-" + wrongCandle.id);
		navInfo.audioManager.PlaySequence(new string[]{"10-" + wrongCandle.id},4,wrongPart3);

	}

	void wrongPart3() {
		navInfo.MainAnimators.menorahAnimator.Play("11-" + navInfo.currentColorToPlace.id);
		navInfo.audioManager.PlaySequence(new string[]{"11-" + navInfo.currentColorToPlace.id},4,finishWrong);
	}

	void finishWrong() {
		navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
	}

	void onCorrectPlacement() {


		MenorahCandle candle = navInfo.MainScripts.menorahCandles[navInfo.currentCandleToPlace];
		candle.setMode(MenorahCandle.MODE.REGULAR);
		navInfo.HUDGameObjects.UserCandlesContainer.SetActive(false);


		onCorrectPlacementFinished();



	}

	void onTappedColorCandle(ColorOption tappedColor) {
		navInfo.audioManager.PlaySequence(new string[]{"8-" + tappedColor.id},10, AudioManager.CHANNEL_AUX);
	}

	void onCorrectPlacementFinished() {

		navInfo.MainScripts.coinHolder.addCoins(1);

		// currentCandleToPlace counts from 0, and day N needs N candles at indices 0 to N-1. On
		// day 3, indices 0 and 1 pass this test and are incremented, while index 2 fails and ends
		// the round.
		if(navInfo.currentCandleToPlace < navInfo.currentDayOfChanukah - 1) {
			//check if keep going
			navInfo.audioManager.PlaySequence(new string[]{"8-" + navInfo.currentColorToPlace.id},10,onCorrectPlacementFinishedSubKeepGoing);
			// The increment happens as soon as the audio starts, so the next prepCandles already
			// targets the next slot.
			navInfo.currentCandleToPlace++;

		} else {
			navInfo.audioManager.PlaySequence(new string[]{"8-" + navInfo.currentColorToPlace.id},10,onCorrectPlacementFinishedSubAllFinished);
		}
	}

	void onCorrectPlacementFinishedSubKeepGoing() {
		int targetAnimIDX = UnityEngine.Random.Range(1,3);
		navInfo.MainAnimators.menorahAnimator.Play("PlaceCandle");
		navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", targetAnimIDX);
		navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
		navInfo.audioManager.PlaySequence(new string[]{"13-" + targetAnimIDX},4,prepForDreidelDrop);
	}

	void prepForDreidelDrop() {
		navInfo.MainGameObjects.Dreidel.SetActive(true);
		mainCamera.tweenToPosition(mainCamera.cameraPositions.DreidelAgain, null, 2.0f);

		navInfo.MainScripts.dreidel.state = DreidelScript.STATE.OFFSCREEN;
		navInfo.MainScripts.dreidel.state = DreidelScript.STATE.SPIN_AGAIN;

	}

	void dreidelInAgain() {
		navInfo.MainGameObjects.Hazers[0].SetActive(true);
	}

	/// <summary>
	/// OptionIDX1 carries the day, 1 to 8, to pick the completion animation. The 14a clip for that
	/// day plays before onAllFinished runs.
	/// </summary>
	void onCorrectPlacementFinishedSubAllFinished() {
		navInfo.MainAnimators.menorahAnimator.Play("PlaceCandle");
		navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", navInfo.currentDayOfChanukah);
		navInfo.MainAnimators.menorahAnimator.SetTrigger("IsComplete");
		navInfo.audioManager.PlaySequence(new string[]{"14a-" + navInfo.currentDayOfChanukah.ToString()},4,onAllFinished);

	}


	/// <summary>
	/// Three bonus coins on top of the one per candle, then scene 3 after half a second.
	/// </summary>
	void onAllFinished() {
		navInfo.MainScripts.coinHolder.addCoins(3);
		navInfo.MainScripts.genericInvoker.callInvoker(NextScene, 0.5f);
	}

	void NextScene() {
		navInfo.mainNav.changeScene(3);
	}

}
