// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour. Written from the scripts' calls; the engine's lifecycle lives in Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public string name {
			get { return objectName; }
			set { objectName = value ?? string.Empty; }
		}

		public static Object Instantiate (Object original)
		{
			return Host.Instantiate (original);
		}

		public static void Destroy (Object obj)
		{
			Host.Destroy (obj);
		}

		static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b)) {
				return IsNull (a) && IsNull (b);
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public override bool Equals (object other)
		{
			return other is Object o ? this == o : other == null && IsNull (this);
		}

		public override int GetHashCode ()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().Name + ")";
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool inScene;
		bool active = true;

		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			Attach (new Transform ());
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			Host.Serialize (c);
		}

		public Transform transform {
			get { return (Transform)components [0]; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
			internal set { active = value; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			Host.SetActive (this, value);
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) {
					return t;
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			Attach (c);
			Host.Wake (c);
			return c;
		}

		public void SendMessage (string methodName)
		{
			Host.Send (this, methodName, false, null, true);
		}

		public void SendMessage (string methodName, object value)
		{
			Host.Send (this, methodName, true, value, true);
		}

		public Collider collider { get { return GetComponent<Collider> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		/// <summary>
		/// Only an exact match on an active object's name is found here; Unity's GameObject.Find
		/// also reads a name containing '/' as a path down the hierarchy.
		/// </summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject g in Host.ActiveObjects ()) {
				if (g.name == name) {
					return g;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found [0] : null;
		}

		/// <summary>
		/// Any tag string is accepted here and an unknown one gives an empty array, while Unity
		/// throws for a tag that is not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Host.ActiveObjects ().FindAll (g => g.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public bool CompareTag (string tag)
		{
			return gameObject.CompareTag (tag);
		}

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName)
		{
			gameObject.SendMessage (methodName);
		}

		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken;
		internal bool started;
		internal bool enableSent;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				isEnabled = value;
				Host.EnabledChanged (this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Returns nothing in this stub, where Unity's StartCoroutine returns the Coroutine it
		/// started.
		/// </summary>
		public void StartCoroutine (string methodName)
		{
			Host.RunCoroutine (this, methodName, false, null);
		}

		public void StartCoroutine (string methodName, object value)
		{
			Host.RunCoroutine (this, methodName, true, value);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);

		public Transform parent {
			get { return parentTransform; }
			set { Host.SetParent (this, value); }
		}

		internal void Link (Transform value)
		{
			parentTransform = value;
			value.children.Add (this);
		}

		internal void Reparent (Transform value)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = value;
			if (value != null) {
				value.children.Add (this);
			}
			position = worldPosition;
			rotation = worldRotation;
			Vector3 parentScale = value == null ? new Vector3 (1f, 1f, 1f) : value.lossyScale;
			localScale = new Vector3 (worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
		}

		Vector3 lossyScale {
			get {
				if (parentTransform == null) {
					return localScale;
				}
				return Vector3.Scale (parentTransform.lossyScale, localScale);
			}
		}

		public Vector3 position {
			get {
				if (parentTransform == null) {
					return localPosition;
				}
				return parentTransform.position + parentTransform.rotation * Vector3.Scale (parentTransform.lossyScale, localPosition);
			}
			set {
				if (parentTransform == null) {
					localPosition = value;
					return;
				}
				Vector3 local = Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position);
				Vector3 scale = parentTransform.lossyScale;
				localPosition = new Vector3 (local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		public void Translate (Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 forward = worldPosition - position;
			if (forward != Vector3.zero) {
				rotation = Quaternion.LookRotation (forward);
			}
		}

		/// <summary>
		/// Only direct children are matched, by exact name, here; Unity's Find and FindChild also
		/// take a '/'-separated path through grandchildren.
		/// </summary>
		public Transform FindChild (string name)
		{
			return children.Find (t => t.gameObject.name == name);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}
	}
}
