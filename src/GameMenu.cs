/*
 * While enabled, listens to MainMenuButtonScript.OnTouched; for the ids "home" and "spinagain" it
 * sends analytics, then raises GoHome or Replay, and it ignores all other ids.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {
	
	public static event System.Action GoHome;
	public static event System.Action Replay;
	
	void OnEnable() {
		MainMenuButtonScript.OnTouched += buttonTouched;
	}
	
	void OnDisable() {
		MainMenuButtonScript.OnTouched -= buttonTouched;
	}
	
	void buttonTouched(string id) {
		switch(id) {
			case "home":
				AnalyticsHelper.SendGameMenuChange(AnalyticsHelper.GAMEMENU_HOME);
				if(GoHome != null) {
					GoHome();
				}
			break;
			case "spinagain":
				AnalyticsHelper.SendGameMenuChange(AnalyticsHelper.GAMEMENU_SPINAGAIN);
				if(Replay != null) {
					Replay();
				}
			break;
		}
	}
}
