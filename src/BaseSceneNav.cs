/*
 * Scene base holding shared NavInfo; MainNav calls StartScene, later EndScene.
 */
using UnityEngine;

public class BaseSceneNav {

	protected NavInfo navInfo;
	
	public BaseSceneNav(NavInfo _navInfo) {
		navInfo = _navInfo;
	}
	
	public virtual void StartScene() { }
	
	public virtual void EndScene() { }
	
}
