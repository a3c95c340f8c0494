// Stand-in for the Unity engine's object model and frame loop (UnityEngine): objects, components,
// the transform hierarchy, behaviour messages found by reflection, Invoke, coroutines, input, time.
// No renderer and no window: EngineHost, a member Unity doesn't have, lets the host run frames
// with a mouse and empty the scene. Build a scene under an inactive root, as Awake runs when an
// object is first active in hierarchy (at AddComponent if it already is).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public string name { get; set; }

		static bool IsNull(Object o) {
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) {
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>
		/// Does nothing here. In Unity it keeps the object alive through a scene load, though this
		/// stub's LoadLevel loads nothing anyway.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		/// <summary>
		/// Destroys at once, sending OnDisable and OnDestroy during the call, whereas Unity waits
		/// until the end of the current frame. Passing a Component fails the cast with
		/// InvalidCastException, where Unity removes that component.
		/// </summary>
		public static void Destroy(Object obj) {
			if (IsNull(obj)) {
				return;
			}
			GameObject go = (GameObject)obj;
			if (go.activeInHierarchy) {
				GameObject.Deactivate(go);
			}
			go.transform.SetParentDirect(null);
			go.MarkDestroyed();
		}

		/// <summary>
		/// Copies only the root's components, each by a shallow MemberwiseClone. Children are not
		/// cloned and fields keep pointing at the source's objects, unlike Unity, which clones the
		/// whole hierarchy and remaps references inside it.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.activeSelfDirect = false;
			clone.tag = source.tag;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					Component copy = (Component)c.MemberwiseClone();
					copy.gameObject = clone;
					clone.components.Add(copy);
				}
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.SetActive(source.activeSelf);
			return clone;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool activeSelfDirect = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			transform.name = name;
			components.Add(transform);
			all.Add(this);
		}

		public bool activeSelf { get { return activeSelfDirect; } }

		public bool activeInHierarchy {
			get { return !destroyed && activeSelfDirect && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy) {
				(c as MonoBehaviour).Wake();
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public void SetActive(bool value) {
			if (activeSelfDirect == value) {
				return;
			}
			bool was = activeInHierarchy;
			activeSelfDirect = value;
			if (!was && activeInHierarchy) {
				Activate(this);
			} else if (was && !activeInHierarchy) {
				Deactivate(this);
			}
		}

		/// <summary>
		/// Matches the name alone, whereas Unity also accepts a slash-separated path through
		/// parents.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in all) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		internal static void Activate(GameObject go) {
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour) {
					((MonoBehaviour)c).Wake();
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) {
					Activate(child.gameObject);
				}
			}
		}

		internal static void Deactivate(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour) {
					((MonoBehaviour)c).Sleep();
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) {
					Deactivate(child.gameObject);
				}
			}
		}

		internal void MarkDestroyed() {
			destroyed = true;
			all.Remove(this);
			foreach (Component c in components) {
				if (c is MonoBehaviour) {
					((MonoBehaviour)c).Send("OnDestroy");
				}
				c.destroyed = true;
			}
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.MarkDestroyed();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Light light { get { return gameObject.light; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component {
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		bool awoken;
		internal bool live;
		internal bool started;
		internal List<IEnumerator> coroutines = new List<IEnumerator>();

		internal void Wake() {
			if (!awoken) {
				awoken = true;
				Send("Awake");
			}
			if (!live && gameObject.activeInHierarchy) {
				live = true;
				Send("OnEnable");
			}
		}

		internal void Sleep() {
			if (live) {
				live = false;
				coroutines.Clear();
				Send("OnDisable");
			}
		}

		internal bool Send(string message) {
			string key = GetType().FullName + "." + message;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = m;
			}
			if (m == null) {
				return false;
			}
			((Action)Delegate.CreateDelegate(typeof(Action), this, m))();
			return true;
		}

		public void Invoke(string methodName, float time) {
			EngineHost.Schedule(this, time, delegate { Send(methodName); });
		}

		public void CancelInvoke() {
			EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
		}

		/// <summary>
		/// Returns nothing and ignores what the routine yields. Each step after the first runs once
		/// a frame after Update, so a yielded instruction such as WaitForEndOfFrame changes
		/// nothing, unlike in Unity.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				coroutines.Add(routine);
			}
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; }

		public Transform() {
			localRotation = Quaternion.identity;
			localScale = Vector3.one;
		}

		internal void SetParentDirect(Transform value) {
			if ((object)_parent != null) {
				_parent.children.Remove(this);
			}
			_parent = value;
			if ((object)value != null) {
				value.children.Add(this);
			}
		}

		public Transform parent {
			get { return _parent; }
			set {
				bool was = gameObject.activeInHierarchy;
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				SetParentDirect(value);
				position = p;
				rotation = r;
				localScale = (object)value == null ? s : new Vector3(Div(s.x, value.lossyScale.x), Div(s.y, value.lossyScale.y), Div(s.z, value.lossyScale.z));
				if (!was && gameObject.activeInHierarchy) {
					GameObject.Activate(gameObject);
				} else if (was && !gameObject.activeInHierarchy) {
					GameObject.Deactivate(gameObject);
				}
			}
		}

		static float Div(float a, float b) {
			return b == 0 ? 0 : a / b;
		}

		public Vector3 position {
			get { return (object)_parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = (object)_parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return (object)_parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = (object)_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale {
			get { return (object)_parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 p = localRotation * Vector3.Scale(localScale, point) + localPosition;
			return (object)_parent == null ? p : _parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			if ((object)_parent != null) {
				point = _parent.InverseTransformPoint(point);
			}
			point = Quaternion.Inverse(localRotation) * (point - localPosition);
			return new Vector3(Div(point.x, localScale.x), Div(point.y, localScale.y), Div(point.z, localScale.z));
		}

		/// <summary>
		/// Looks only at direct children by name, whereas Unity's Transform.Find also follows a
		/// slash-separated path.
		/// </summary>
		public Transform Find(string name) {
			foreach (Transform child in children) {
				if (child.gameObject.name == name) {
					return child;
				}
			}
			return null;
		}

		public void Rotate(Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void LookAt(Transform target) {
			rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
		}
	}

	public class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.All)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1024 by 768, where Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Input {
		static bool held, down, up;

		public static Vector3 mousePosition { get; private set; }

		internal static void Set(Vector3 position, bool isHeld) {
			down = isHeld && !held;
			up = !isHeld && held;
			held = isHeld;
			mousePosition = position;
		}

		/// <summary>
		/// Only button 0 is tracked, so the right and middle buttons always read false, unlike in
		/// Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application {
		public static bool isWebPlayer { get { return false; } }

		/// <summary>
		/// Only logs the URL, whereas Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}

		public static void ExternalEval(string script) {
			Debug.Log("ExternalEval " + script);
		}

		/// <summary>
		/// Only logs the index and keeps the current objects, whereas Unity replaces the scene with
		/// the one at that build index.
		/// </summary>
		public static void LoadLevel(int index) {
			Debug.Log("LoadLevel " + index);
		}
	}

	public static class EngineHost {
		internal class Scheduled {
			public Component owner;
			public float due;
			public Action call;
		}

		internal static List<Scheduled> invokes = new List<Scheduled>();

		internal static void Schedule(Component owner, float delay, Action call) {
			invokes.Add(new Scheduled { owner = owner, due = Time.time + delay, call = call });
		}

		public static void RunFrame(float deltaTime, Vector3 mousePosition, bool mouseHeld) {
			Input.Set(mousePosition, mouseHeld);
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> frame = new List<MonoBehaviour>();
			foreach (GameObject go in all()) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour && ((MonoBehaviour)c).live) {
						frame.Add((MonoBehaviour)c);
					}
				}
			}
			foreach (MonoBehaviour mb in frame) {
				if (mb.live && !mb.started) {
					mb.started = true;
					mb.Send("Start");
				}
			}
			foreach (MonoBehaviour mb in frame) {
				if (mb.live) {
					mb.Send("Update");
				}
			}
			List<Scheduled> due = invokes.FindAll(i => i.due <= Time.time);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Scheduled s in due) {
				if (invokes.Remove(s) && !s.owner.destroyed && (s.owner is MonoBehaviour || s.owner.gameObject.activeInHierarchy)) {
					s.call();
				}
			}
			foreach (MonoBehaviour mb in frame) {
				foreach (IEnumerator routine in mb.coroutines.ToArray()) {
					if (mb.live && !routine.MoveNext()) {
						mb.coroutines.Remove(routine);
					}
				}
			}
			foreach (MonoBehaviour mb in frame) {
				if (mb.live) {
					mb.Send("OnGUI");
				}
			}
		}

		static GameObject[] all() {
			return GameObject.all.ToArray();
		}

		public static void Clear() {
			foreach (GameObject go in all()) {
				Object.Destroy(go);
			}
			invokes.Clear();
			Time.time = 0;
			Time.deltaTime = 0;
			Input.Set(Vector3.zero, false);
		}
	}
}
