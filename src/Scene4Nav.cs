/*
 * StartScene subscribes to gift touches and to GiftsScript.OnAllFinished, shows the gifts holder
 * and starts the gifts. A touch whose showPresent returns true raises OnAudioEvent with GIFT_OPEN.
 * When all gifts are finished it sends analytics, shows EndSparkles and plays the celebrate music
 * on the music channel. EndScene removes both handlers and hides the gifts, so each StartScene
 * needs a matching EndScene, or the handlers are added twice.
 */
using System;
using UnityEngine;

public class Scene4Nav : BaseSceneNav {
	
	public static event Action<string> OnAudioEvent;
	
	public Scene4Nav(NavInfo _navInfo) : base(_navInfo) {
	
	}
	
	public override void StartScene() {
		GiftBoxScript.OnTouched += giftTouched;
		GiftsScript.OnAllFinished += allFinished;
		AnalyticsHelper.SendScreen(AnalyticsHelper.SCREEN_PRESENTS_START);
		navInfo.MainGameObjects.GiftsHolder.SetActive(true);
		navInfo.MainScripts.gifts.startGifts();
	}
	
	public override void EndScene() {
		GiftBoxScript.OnTouched -= giftTouched;
		GiftsScript.OnAllFinished -= allFinished;
		navInfo.MainScripts.gifts.hideGifts();
	}
	
	void giftTouched(GiftBoxScript box) {
		if(navInfo.MainScripts.gifts.showPresent(box) && OnAudioEvent != null) {
			OnAudioEvent(AudioEffectNames.GIFT_OPEN);
		}
	}
	
	void allFinished() {
		AnalyticsHelper.SendScreen(AnalyticsHelper.SCREEN_PRESENTS_FINISHED);
		navInfo.MainGameObjects.EndSparkles.SetActive(true);
		navInfo.audioManager.PlaySequence(new string[] {
			AudioEffectNames.MUSIC_CELEBRATE
		}, 14, AudioManager.CHANNEL_MUSIC);
	}
}
