/*
 * Serializable pair of a position and an Euler rotation.
 */
using UnityEngine;
using System;

[Serializable]
public class PositionAndRotation {
	public Vector3 position;
	public Vector3 rotation;
}
