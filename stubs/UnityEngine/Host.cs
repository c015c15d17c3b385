// Stand-in for the Unity engine's player loop: the one class that does the engine's part for the
// example start and the tests. It loads a scene built in code, runs frames, sends the lifecycle
// messages and delivers touches. GameObjects that are built and not loaded are assets (prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Holds the scene's roots, the objects waiting to be destroyed and a cache of script methods
	/// found by name, all as static state that Reset clears. Load marks a tree as in the scene and
	/// wakes it. Frame runs Start, Update, LateUpdate and OnGUI through reflection on each live
	/// behaviour, then removes what Destroy queued. SetActive, SetParent and EnabledChanged send
	/// OnEnable or OnDisable as a branch joins or leaves the active scene. Press, Drag and Release
	/// deliver a touch straight to the object that is passed in, with no hit test.
	/// </summary>
	public static class Host
	{
		static readonly List<GameObject> roots = new List<GameObject> ();
		static readonly List<Object> pending = new List<Object> ();
		static readonly Dictionary<(Type, string, int), MethodInfo[]> methods = new Dictionary<(Type, string, int), MethodInfo[]> ();
		static Vector2 lastPoint;

		internal static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject> ();
		internal static int frameCount;
		internal static float time;

		/// <summary>What the scripts printed, in order.</summary>
		public static readonly List<string> printed = new List<string> ();
		/// <summary>What GUI.Label drew in the last frame.</summary>
		public static readonly List<string> labels = new List<string> ();

		/// <summary>Empties the scene and the engine's state, and forgets the loaded PlayerPrefs.</summary>
		public static void Reset ()
		{
			roots.Clear ();
			pending.Clear ();
			resources.Clear ();
			printed.Clear ();
			labels.Clear ();
			frameCount = 0;
			time = 0f;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Input.pointer = Vector3.zero;
			Input.tilt = new Vector3 (0f, 0f, -1f);
			Input.pressFrame = -1;
			lastPoint = new Vector2 (0f, 0f);
			RenderSettings.fog = false;
			RenderSettings.fogStartDistance = 0f;
			RenderSettings.fogEndDistance = 0f;
			PlayerPrefs.Forget ();
			global::UICamera.lastTouchPosition = new Vector2 (0f, 0f);
			global::UIToggle.current = null;
			global::UIProgressBar.current = null;
		}

		public static void Print (string text)
		{
			printed.Add (text);
			Console.WriteLine (text);
		}

		public static void RegisterResource (string path, GameObject prefab)
		{
			resources [path] = prefab;
		}

		/// <summary>Puts built roots into the scene: Awake, then OnEnable, on each active component.</summary>
		public static void Load (params GameObject[] scene)
		{
			foreach (GameObject root in scene) {
				MarkInScene (root);
				roots.Add (root);
			}
			foreach (GameObject root in scene) {
				WakeTree (root);
			}
		}

		/// <summary>Start once before the first Update, then Update, LateUpdate and OnGUI; then the destroys.</summary>
		public static void Frame (float deltaTime)
		{
			frameCount++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			labels.Clear ();
			List<MonoBehaviour> live = Behaviours ();
			foreach (MonoBehaviour b in live) {
				if (Live (b) && !b.started) {
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (string message in new[] { "Update", "LateUpdate", "OnGUI" }) {
				foreach (MonoBehaviour b in live) {
					if (Live (b) && b.started) {
						Call (b, message);
					}
				}
			}
			foreach (Object obj in pending.ToArray ()) {
				Remove (obj);
			}
			pending.Clear ();
		}

		public static void Pause (bool paused)
		{
			foreach (MonoBehaviour b in Behaviours ()) {
				Call (b, "OnApplicationPause", paused);
			}
		}

		/// <summary>OnApplicationQuit, then PlayerPrefs are written, as the engine does at quit.</summary>
		public static void Quit ()
		{
			foreach (MonoBehaviour b in Behaviours ()) {
				Call (b, "OnApplicationQuit");
			}
			PlayerPrefs.Save ();
		}

		public static void Press (GameObject target, Vector2 point)
		{
			Point (point);
			Input.pressFrame = frameCount;
			Send (target, "OnPress", true, true, false);
		}

		public static void Drag (GameObject target, Vector2 point)
		{
			Vector2 delta = point - lastPoint;
			Point (point);
			Send (target, "OnDrag", true, delta, false);
		}

		public static void Release (GameObject target, Vector2 point)
		{
			Point (point);
			Send (target, "OnPress", true, false, false);
		}

		public static void Click (GameObject target)
		{
			Send (target, "OnClick", false, null, false);
		}

		public static void Tilt (Vector3 acceleration)
		{
			Input.tilt = acceleration;
		}

		static void Point (Vector2 point)
		{
			lastPoint = point;
			Input.pointer = point;
			global::UICamera.lastTouchPosition = point;
		}

		static bool Live (MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.awoken && b.gameObject.inScene && b.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour> ();
			foreach (GameObject g in ActiveObjects ()) {
				foreach (Component c in g.components) {
					if (c is MonoBehaviour b && !b.destroyed) {
						found.Add (b);
					}
				}
			}
			return found;
		}

		internal static List<GameObject> ActiveObjects ()
		{
			List<GameObject> found = new List<GameObject> ();
			foreach (GameObject root in roots.ToArray ()) {
				Collect (root, found);
			}
			return found;
		}

		static void Collect (GameObject g, List<GameObject> found)
		{
			if (g.destroyed || !g.activeSelf) {
				return;
			}
			found.Add (g);
			foreach (Transform child in g.transform.children) {
				Collect (child.gameObject, found);
			}
		}

		static void MarkInScene (GameObject g)
		{
			g.inScene = true;
			foreach (Transform child in g.transform.children) {
				MarkInScene (child.gameObject);
			}
		}

		internal static void Wake (Component c)
		{
			GameObject g = c.gameObject;
			if (!(c is MonoBehaviour b) || b.destroyed || !g.inScene || !g.activeInHierarchy) {
				return;
			}
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			if (b.enabled && !b.enableSent && g.activeInHierarchy) {
				b.enableSent = true;
				Call (b, "OnEnable");
			}
		}

		static void WakeTree (GameObject g)
		{
			if (!g.inScene || !g.activeInHierarchy) {
				return;
			}
			foreach (Component c in g.components.ToArray ()) {
				Wake (c);
			}
			foreach (Transform child in g.transform.children.ToArray ()) {
				WakeTree (child.gameObject);
			}
		}

		static void SleepTree (GameObject g)
		{
			foreach (Component c in g.components.ToArray ()) {
				if (c is MonoBehaviour b && b.enableSent) {
					b.enableSent = false;
					Call (b, "OnDisable");
				}
			}
			foreach (Transform child in g.transform.children.ToArray ()) {
				SleepTree (child.gameObject);
			}
		}

		internal static void SetActive (GameObject g, bool value)
		{
			if (g.activeSelf == value) {
				return;
			}
			bool was = g.inScene && g.activeInHierarchy;
			g.activeSelf = value;
			if (value) {
				WakeTree (g);
			} else if (was) {
				SleepTree (g);
			}
		}

		internal static void EnabledChanged (Behaviour behaviour)
		{
			GameObject g = behaviour.gameObject;
			if (!(behaviour is MonoBehaviour b) || ReferenceEquals (g, null) || !g.inScene || !g.activeInHierarchy || !b.awoken) {
				return;
			}
			if (b.enabled && !b.enableSent) {
				b.enableSent = true;
				Call (b, "OnEnable");
			} else if (!b.enabled && b.enableSent) {
				b.enableSent = false;
				Call (b, "OnDisable");
			}
		}

		/// <summary>Setting a parent keeps the world pose; joining or leaving an active branch wakes or sleeps.</summary>
		internal static void SetParent (Transform t, Transform parent)
		{
			GameObject g = t.gameObject;
			bool was = g.inScene && g.activeInHierarchy;
			t.Reparent (parent);
			if (ReferenceEquals (parent, null)) {
				if (g.inScene && !roots.Contains (g)) {
					roots.Add (g);
				}
			} else {
				roots.Remove (g);
				if (parent.gameObject.inScene && !g.inScene) {
					MarkInScene (g);
				}
			}
			if (g.inScene && g.activeInHierarchy && !was) {
				WakeTree (g);
			} else if (was && !g.activeInHierarchy) {
				SleepTree (g);
			}
		}

		/// <summary>Copies a GameObject with its components' public fields and its children into the scene.</summary>
		internal static Object Instantiate (Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = Clone (source, copies);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component from && !(from is Transform)) {
					CopyFields (from, (Component)pair.Value, copies);
				}
			}
			MarkInScene (copy);
			roots.Add (copy);
			WakeTree (copy);
			return copies [original];
		}

		static GameObject Clone (GameObject source, Dictionary<Object, Object> copies)
		{
			GameObject g = new GameObject (source.name);
			g.tag = source.tag;
			g.activeSelf = source.activeSelf;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			copies [source] = g;
			copies [source.transform] = g.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					Component made = (Component)Activator.CreateInstance (c.GetType (), true);
					g.Attach (made);
					copies [c] = made;
				}
			}
			foreach (Transform child in source.transform.children) {
				Clone (child.gameObject, copies).transform.Link (g.transform);
			}
			return g;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> copies)
		{
			if (from is Behaviour b) {
				((Behaviour)to).enabled = b.enabled;
			}
			// Only public instance fields are copied. A field that holds something other than a
			// scene Object, such as a List, is shared with the original. Unity's Instantiate also
			// copies private fields marked for serialization and gives the copy its own serialized
			// lists.
			foreach (FieldInfo f in from.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				object value = f.GetValue (from);
				if (value is Object o && copies.TryGetValue (o, out Object mapped)) {
					value = mapped;
				} else if (value is Array array) {
					Array copy = (Array)array.Clone ();
					for (int i = 0; i < copy.Length; i++) {
						if (copy.GetValue (i) is Object e && copies.TryGetValue (e, out Object m)) {
							copy.SetValue (m, i);
						}
					}
					value = copy;
				}
				f.SetValue (to, value);
			}
		}

		/// <summary>As Unity's serializer leaves them: no public string or array field of a script is null.</summary>
		internal static void Serialize (Component c)
		{
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue (c) != null) {
					continue;
				}
				if (f.FieldType == typeof(string)) {
					f.SetValue (c, string.Empty);
				} else if (f.FieldType.IsArray) {
					f.SetValue (c, Array.CreateInstance (f.FieldType.GetElementType (), 0));
				}
			}
		}

		/// <summary>Takes effect at the end of the frame; the object then compares equal to null.</summary>
		internal static void Destroy (Object obj)
		{
			if (!ReferenceEquals (obj, null) && !pending.Contains (obj)) {
				pending.Add (obj);
			}
		}

		static void Remove (Object obj)
		{
			if (obj is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				return;
			}
			GameObject g = (GameObject)obj;
			if (g.destroyed) {
				return;
			}
			if (g.inScene && g.activeInHierarchy) {
				SleepTree (g);
			}
			if (g.transform.parent != null) {
				g.transform.parent.children.Remove (g.transform);
			}
			roots.Remove (g);
			MarkDestroyed (g);
		}

		static void MarkDestroyed (GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) {
				c.destroyed = true;
			}
			foreach (Transform child in g.transform.children) {
				MarkDestroyed (child.gameObject);
			}
		}

		/// <summary>Calls the method of that name on each script of the object, chosen by the value.</summary>
		internal static void Send (GameObject target, string name, bool hasValue, object value, bool requireReceiver)
		{
			bool received = false;
			foreach (Component c in target.components.ToArray ()) {
				if (!(c is MonoBehaviour b)) {
					continue;
				}
				MethodInfo m = Find (b.GetType (), name, hasValue, value);
				if (m != null) {
					received = true;
					Invoke (b, m, hasValue, value);
				}
			}
			if (!received && requireReceiver) {
				Debug.LogError ("SendMessage " + name + " has no receiver!");
			}
		}

		/// <summary>Runs the named iterator to its end at once: WWW has finished when it is made.</summary>
		internal static void RunCoroutine (MonoBehaviour b, string name, bool hasValue, object value)
		{
			MethodInfo m = Find (b.GetType (), name, hasValue, value);
			if (m == null) {
				Debug.LogError ("Coroutine '" + name + "' couldn't be started!");
				return;
			}
			try {
				IEnumerator routine = (IEnumerator)m.Invoke (b, hasValue && m.GetParameters ().Length == 1 ? new[] { value } : null);
				// The whole iterator runs within this call, so each yield returns at once and the
				// code after it runs in the same frame. Unity instead resumes a coroutine on later
				// frames.
				while (routine.MoveNext ()) {
				}
			} catch (Exception e) {
				PrintException (e);
			}
		}

		static void Call (MonoBehaviour b, string name)
		{
			MethodInfo m = Find (b.GetType (), name, false, null);
			if (m != null) {
				Invoke (b, m, false, null);
			}
		}

		static void Call (MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Find (b.GetType (), name, true, value);
			if (m != null) {
				Invoke (b, m, true, value);
			}
		}

		static MethodInfo Find (Type type, string name, bool hasValue, object value)
		{
			MethodInfo fallback = null;
			foreach (int count in new[] { 1, 0 }) {
				if (!methods.TryGetValue ((type, name, count), out MethodInfo[] found)) {
					List<MethodInfo> list = new List<MethodInfo> ();
					for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
						foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							if (m.Name == name && m.GetParameters ().Length == count) {
								list.Add (m);
							}
						}
					}
					found = list.ToArray ();
					methods [(type, name, count)] = found;
				}
				foreach (MethodInfo m in found) {
					if (count == 0) {
						fallback = fallback ?? m;
					} else if (hasValue && Accepts (m.GetParameters () [0].ParameterType, value)) {
						return m;
					}
				}
			}
			return fallback;
		}

		static bool Accepts (Type parameter, object value)
		{
			if (value == null) {
				return !parameter.IsValueType;
			}
			return parameter.IsInstanceOfType (value) || (value is int && parameter == typeof(float));
		}

		static void Invoke (MonoBehaviour b, MethodInfo m, bool hasValue, object value)
		{
			object[] args = null;
			if (m.GetParameters ().Length == 1) {
				ParameterInfo p = m.GetParameters () [0];
				args = new[] { value is int && p.ParameterType == typeof(float) ? Convert.ToSingle (value) : value };
			}
			try {
				m.Invoke (b, args);
			} catch (TargetInvocationException e) {
				PrintException (e.InnerException);
			}
		}

		/// <summary>An exception thrown by a script is printed and the frame goes on, as in Unity.</summary>
		static void PrintException (Exception e)
		{
			string[] trace = (e.StackTrace ?? string.Empty).Split ('\n');
			Print (e.GetType ().Name + ": " + e.Message + " " + trace [0].Trim ());
		}
	}
}
