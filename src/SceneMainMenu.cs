/*
 * Shows the main menu object and tweens the main camera to its home position when the scene
 * starts.
 */
using UnityEngine;

public class SceneMainMenu : BaseSceneNav {
	
	public SceneMainMenu(NavInfo _navInfo) : base(_navInfo) {
	
	}
	
	public override void StartScene() {
		navInfo.MainGameObjects.MainMenu.SetActive(true);
		navInfo.MainScripts.mainCamera.tweenToPosition(navInfo.MainScripts.mainCamera.cameraPositions.Home);
	}
}
