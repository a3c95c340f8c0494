/*
 * Runs the opening scene: StartScene hides the candles and plays the menorah intro, and
 * beginAnimation, called after the start fade, picks an intro clip by date. Scene 2 opens once
 * both clip "1" and the spinner zoom have finished.
 */
using UnityEngine;

public class Scene1Nav : BaseSceneNav {

	/// <summary>
	/// Two awaited completions, the end of clip "1" and OnZoomComplete, in either order: 2 to 1 to
	/// 0 calls allDone.
	/// </summary>
	int finishedGate = 2;

	public Scene1Nav(NavInfo _navInfo) : base(_navInfo) {
	
	}
	
	public override void StartScene() {
		for(int i=0;i<navInfo.MainGameObjects.MenorahCandles.Length;i++) {
			GameObject candle = navInfo.MainGameObjects.MenorahCandles[i];
			candle.renderer.enabled = false;
		}
		navInfo.MainGameObjects.Menorah.SetActive(true);
		navInfo.MainAnimators.menorahAnimator.Play("Scene1Start");
	}
	
	public override void EndScene() {
		SpinnerAnimatedScript.OnZoomComplete -= gateComplete;
		SpinnerAnimatedScript.OnZoomStarted -= zoomStarted;
	}
	
	public void beginAnimation() {
		string audioID;
		// A Chanukah day gives option 2 and clip 1b, month 4 or 5 gives option 3 and 1c, and any
		// other date gives option 1 and 1a.
		if(navInfo.currentDayOfChanukah != 0) {
			navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", 2);
			audioID = "1b";
		} else if(navInfo.hebrewDateInfo.month == 4 || navInfo.hebrewDateInfo.month == 5) {
			navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", 3);
			audioID = "1c";
		} else {
			navInfo.MainAnimators.menorahAnimator.SetInteger("OptionIDX1", 1);
			audioID = "1a";
		}
		SpinnerAnimatedScript.OnZoomComplete += gateComplete;
		SpinnerAnimatedScript.OnZoomStarted += zoomStarted;
		navInfo.audioManager.PlaySequence(new string[] {
			audioID
		}, 1, playPart1);
		navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
		navInfo.MainScripts.mainCamera.tweenToPositionAfterDelay(navInfo.MainScripts.mainCamera.cameraPositions.Closeup, null, 5f, 2f);
	}
	
	void playPart1() {
		navInfo.audioManager.PlaySequence(new string[] {
			"1"
		}, 1, gateComplete);
		navInfo.MainGameObjects.SpinnerAnimated.SetActive(true);
		navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
		navInfo.MainAnimators.spinnerAnimator.Play("SpinnerIntro");
	}
	
	void zoomStarted() {
		navInfo.MainAnimators.menorahAnimator.SetTrigger("MoveOn");
	}
	
	public void gateComplete() {
		Debug.Log("GATE: "+finishedGate);
		if(--finishedGate == 0) {
			allDone();
		}
	}
	
	void allDone() {
		navInfo.MainGameObjects.SpinnerAnimated.SetActive(false);
		navInfo.mainNav.changeScene(2);
	}
}
