/*
 * Serializable bundle of main-scene object references, candle arrays and color sets, assigned in
 * the Inspector so other scripts can reach them through one field.
 */
using UnityEngine;
using System;

[Serializable]
public class MainGameObjectsClass {
	
	public GameObject Menorah;
	public GameObject SpinnerInteractive;
	public GameObject SpinnerSpinIt;
	public GameObject SpinnerAnimated;
	
	
	
	public Camera MainCamera;
	public GameObject Dreidel;
	public GameObject[] Hazers;
    public GameObject GenericInvoker;
    public GameObject[] MenorahCandles;
    public ColorSet[] ColorSets;
    public GameObject ShamashOnMenorah,ShamashInteractive,BookContainer,CoinHolder,GiftsHolder;
    public GameObject GameMenu;
    public GameObject MainMenu;
    
    public GameObject EndSparkles;
    
    public GameObject Credits;

}
