/*
 * Serializable groups of selectable colors, each color identified by a string id.
 */
using UnityEngine;
using System;
[Serializable]
public class ColorSet 
{	
	public ColorOption[] colors;
}

[Serializable]
public class ColorOption
{
	public Color color;
	public string id;
}
