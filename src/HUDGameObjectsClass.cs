/*
 * Serializable bundle of HUD camera and object references set in the Inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class HUDGameObjectsClass {

	public GameObject SpinnerSlices;
	public Camera HUDCamera;
	public GameObject[] UserCandles;
	public GameObject UserCandlesContainer;
	public GameObject BackButton;
}
