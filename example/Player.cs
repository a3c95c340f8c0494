using System;
using System.Reflection;
using System.Text;
using UnityEngine;

// A player's mouse on the example scene: frames run at a fixed step, the mouse pressed, moved and
// released at screen points or at the screen points of named colliders.
public class Player {

	const float Step = 1f / 30f;
	const int DragFrames = 10;

	Vector3 mouse;

	public void Frame(bool held) {
		EngineHost.RunFrame(Step, mouse, held);
	}

	public void Click(string name) {
		Vector3 point = ScreenPoint(name);
		Click(point.x, point.y);
	}

	public void Click(float x, float y) {
		mouse = new Vector3(x, y, 0);
		Frame(true);
		Frame(false);
	}

	public void Drag(string from, string to) {
		Vector3 a = ScreenPoint(from);
		Vector3 b = ScreenPoint(to);
		Drag(a.x, a.y, b.x, b.y);
	}

	public void Drag(float x1, float y1, float x2, float y2) {
		Vector3 a = new Vector3(x1, y1, 0);
		Vector3 b = new Vector3(x2, y2, 0);
		mouse = a;
		Frame(true);
		for (int i = 1; i <= DragFrames; i++) {
			mouse = Vector3.Lerp(a, b, (float)i / DragFrames);
			Frame(true);
		}
		Frame(false);
	}

	public void Wait(float seconds) {
		int frames = (int)Math.Round(seconds / Step);
		for (int i = 0; i < frames; i++) {
			Frame(false);
		}
	}

	// Prints the clickable objects now active, each with its screen point.
	public void Look() {
		StringBuilder text = new StringBuilder();
		foreach (Collider c in ExampleScene.Clickables) {
			if (c.gameObject.activeInHierarchy) {
				Vector3 p = ScreenPoint(c);
				bool seen = p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
				text.AppendLine(c.gameObject.name + " " + Math.Round(p.x) + " " + Math.Round(p.y) + (seen ? "" : " (off screen)"));
			}
		}
		Console.Write(text);
	}

	public static Vector3 ScreenPoint(string name) {
		foreach (Collider c in ExampleScene.Clickables) {
			if (c.gameObject.name == name && c.gameObject.activeInHierarchy) {
				return ScreenPoint(c);
			}
		}
		throw new ArgumentException("nothing clickable named " + name + " is active");
	}

	// The collider's centre seen through the camera its script uses.
	static Vector3 ScreenPoint(Collider c) {
		Vector3 centre = c.center;
		return CameraOf(c.transform).WorldToScreenPoint(c.transform.TransformPoint(centre));
	}

	// The first Camera field set on the first behaviour of the object or, failing that, of its parents.
	static Camera CameraOf(Transform start) {
		for (Transform t = start; t != null; t = t.parent) {
			MonoBehaviour script = t.GetComponent(typeof(MonoBehaviour)) as MonoBehaviour;
			if (script == null) {
				continue;
			}
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				Camera camera = field.FieldType == typeof(Camera) ? field.GetValue(script) as Camera : null;
				if (camera != null) {
					return camera;
				}
			}
		}
		throw new ArgumentException("no camera for " + start.name);
	}
}
