/*
 * Opens the credits when built, hiding the menorah and starting the credits script, and stops them
 * in EndScene when MainNav leaves the scene.
 */
using UnityEngine;

public class CreditsScene : BaseSceneNav {
	
	CreditsHolder creditsHolder;
	
	public CreditsScene(NavInfo _navInfo) : base(_navInfo) {
		navInfo.MainGameObjects.Menorah.SetActive(false);
		navInfo.MainGameObjects.Credits.SetActive(true);
		creditsHolder = navInfo.MainScripts.creditsHolder;
		creditsHolder.creditsScript.beginCredits();
	}
	
	public override void StartScene() {
		
	}
	
	public override void EndScene() {
		creditsHolder.creditsScript.endCredits();
	}
	
}
