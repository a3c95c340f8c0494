// Stand-in for the Unity engine's scene components (UnityEngine): cameras and colliders with real
// ray geometry, renderers, materials and textures that draw nothing, lights, an immediate-mode GUI
// read from the mouse, audio played by the frame clock, Resources loading WAV headers, and an
// Animator. AddEvent, a member Unity doesn't have, gives a state animation events.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public class Camera : Component {
		/// <summary>
		/// The field of view is fixed at 60 degrees here; in Unity, Camera.fieldOfView is a
		/// settable property.
		/// </summary>
		const float fieldOfView = 60;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.all) {
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) {
						return go.GetComponent<Camera>();
					}
				}
				return null;
			}
		}

		float halfHeight { get { return Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		Vector3 ViewPoint(Vector3 screen, float depth) {
			return new Vector3((screen.x / Screen.width * 2 - 1) * halfHeight * aspect * depth, (screen.y / Screen.height * 2 - 1) * halfHeight * depth, depth);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position, transform.rotation * ViewPoint(position, 1));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return transform.position + transform.rotation * ViewPoint(position, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((v.x / (v.z * halfHeight * aspect) + 1) / 2 * Screen.width, (v.y / (v.z * halfHeight) + 1) / 2 * Screen.height, v.z);
		}
	}

	public abstract class Collider : Component {
		public Vector3 center;

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			// hitInfo is always returned empty here, while Unity fills in the hit point, distance
			// and collider.
			hitInfo = new RaycastHit();
			float distance;
			return gameObject.activeInHierarchy && Hit(ray, out distance) && distance <= maxDistance;
		}

		internal abstract bool Hit(Ray ray, out float distance);

		internal bool HitLocalBox(Ray ray, Vector3 half, out float distance) {
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
			distance = 0;
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(ds[i]) < 1e-9f) {
					if (Mathf.Abs(os[i]) > hs[i]) {
						return false;
					}
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			distance = near;
			return near <= far && near >= 0;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		internal override bool Hit(Ray ray, out float distance) {
			return HitLocalBox(ray, size / 2, out distance);
		}
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;

		internal override bool Hit(Ray ray, out float distance) {
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			Vector3 oc = ray.origin - transform.TransformPoint(center);
			float b = Vector3.Dot(oc, ray.direction);
			float disc = b * b - (Vector3.Dot(oc, oc) - r * r);
			distance = disc < 0 ? 0 : -b - Mathf.Sqrt(disc);
			return disc >= 0 && distance >= 0;
		}
	}

	public class CapsuleCollider : Collider {
		public float radius = 0.5f;
		public float height = 2;

		internal override bool Hit(Ray ray, out float distance) {
			return HitLocalBox(ray, new Vector3(radius, Mathf.Max(height / 2, radius), radius), out distance);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial = new Material("Default");

		/// <summary>
		/// Bounds come from a unit cube placed by the transform here, not from the mesh as in
		/// Unity.
		/// </summary>
		public Bounds bounds {
			get {
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
				Vector3 max = -min;
				for (int i = 0; i < 8; i++) {
					Vector3 p = transform.TransformPoint(new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f));
					min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
					max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
				}
				return new Bounds((min + max) / 2, max - min);
			}
		}
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// SetPixel keeps nothing here, so pixels can't be read back, unlike Unity's Texture2D.
		/// </summary>
		public void SetPixel(int x, int y, Color color) { }

		public void Apply() { }
	}

	public class Material : Object {
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Color color = Color.white;

		public Material(string contents) {
			name = "Material";
		}

		public void SetTexture(string propertyName, Texture texture) {
			textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName) {
			Texture texture;
			textures.TryGetValue(propertyName, out texture);
			return texture;
		}

		/// <summary>
		/// Any property name sets the single color field here; Unity sets the named shader
		/// property.
		/// </summary>
		public void SetColor(string propertyName, Color value) {
			color = value;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { }

		public bool SetPass(int pass) {
			return true;
		}
	}

	public class Light : Component {
		public float intensity = 1;
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public static class GL {
		public const int QUADS = 7;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public class GUIStyle { }

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle();
		public GUIStyle horizontalSlider = new GUIStyle();
		public GUIStyle horizontalSliderThumb = new GUIStyle();
	}

	public static class GUI {
		public static Color color = Color.white;

		static bool MouseIn(Rect position) {
			return position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void Label(Rect position, string text, GUIStyle style) { }

		public static void DrawTexture(Rect position, Texture image) { }

		public static bool Button(Rect position, string text) {
			return Input.GetMouseButtonDown(0) && MouseIn(position);
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) {
			if (Input.GetMouseButton(0) && MouseIn(position)) {
				return leftValue + Mathf.Clamp01((Input.mousePosition.x - position.x) / position.width) * (rightValue - leftValue);
			}
			return value;
		}
	}

	public class AudioClip : Object {
		public int frequency { get; private set; }
		public int samples { get; private set; }

		public float length { get { return (float)samples / frequency; } }

		internal AudioClip(string name, int frequency, int samples) {
			this.name = name;
			this.frequency = frequency;
			this.samples = samples;
		}
	}

	public class AudioSource : Component {
		bool playing;
		float startTime;

		public AudioClip clip;
		public float volume = 1;

		public bool isPlaying { get { return playing && clip != null && Time.time - startTime < clip.length; } }

		public int timeSamples { get { return isPlaying ? (int)((Time.time - startTime) * clip.frequency) : 0; } }

		public void Play() {
			playing = true;
			startTime = Time.time;
			// Play only logs the clip name here, where Unity outputs audio.
			Debug.Log("Playing " + clip.name);
		}

		public void Stop() {
			playing = false;
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			string file = Path.Combine("Resources", path + ".wav");
			// A missing file gives a one-second clip at 44100 Hz here, whereas Unity's
			// Resources.Load gives null when nothing is found at the path.
			if (!File.Exists(file)) {
				return new AudioClip(path, 44100, 44100);
			}
			byte[] data = File.ReadAllBytes(file);
			int channels = 1, rate = 44100, bits = 16, samples = 0;
			for (int i = 12; i + 8 <= data.Length; i += 8 + (BitConverter.ToInt32(data, i + 4) + 1 & ~1)) {
				string chunk = System.Text.Encoding.ASCII.GetString(data, i, 4);
				if (chunk == "fmt ") {
					channels = BitConverter.ToInt16(data, i + 10);
					rate = BitConverter.ToInt32(data, i + 12);
					bits = BitConverter.ToInt16(data, i + 22);
				} else if (chunk == "data") {
					samples = BitConverter.ToInt32(data, i + 4) / (channels * bits / 8);
					break;
				}
			}
			return new AudioClip(path, rate, samples);
		}

		public static void UnloadAsset(Object assetToUnload) { }
	}

	public class Animator : Component {
		Dictionary<string, List<KeyValuePair<float, string>>> events = new Dictionary<string, List<KeyValuePair<float, string>>>();

		public void AddEvent(string stateName, float seconds, string methodName) {
			if (!events.ContainsKey(stateName)) {
				events[stateName] = new List<KeyValuePair<float, string>>();
			}
			events[stateName].Add(new KeyValuePair<float, string>(seconds, methodName));
		}

		public void Play(string stateName) {
			EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
			if (!events.ContainsKey(stateName)) {
				return;
			}
			foreach (KeyValuePair<float, string> e in events[stateName]) {
				string method = e.Value;
				EngineHost.Schedule(this, e.Key, delegate {
					foreach (Component c in gameObject.components.ToArray()) {
						if (c is MonoBehaviour) {
							((MonoBehaviour)c).Send(method);
						}
					}
				});
			}
		}

		/// <summary>
		/// SetInteger and SetTrigger change no state here, so no Unity-style state transitions
		/// happen.
		/// </summary>
		public void SetInteger(string name, int value) { }

		public void SetTrigger(string name) { }
	}
}
