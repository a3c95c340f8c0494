/*
 * Edit-mode component exposing BookVisibility, which accepts a float visibility value.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MegaBookVisible : MonoBehaviour 
{
	public void BookVisibility(float visi) 
    {	
	}
}
