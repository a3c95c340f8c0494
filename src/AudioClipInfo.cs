/*
 * Pairs a clip name with the scene number used to pick its resource folder.
 */
using UnityEngine;

public class AudioClipInfo  {
	public string name;
	public int sceneNumber;
}
