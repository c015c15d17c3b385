// Stand-in for the Unity engine's built-in components and assets: Camera, colliders, renderers,
// Material, Texture, Rigidbody, Animation, Animator, AudioSource and ParticleSystem. They keep
// their state; nothing is simulated, drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		internal const float screenWidth = 640f;
		internal const float screenHeight = 960f;

		public float fieldOfView = 60f;

		/// <summary>Perspective, from its transform and field of view, on a fixed screen size; z is the distance.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 screen)
		{
			float halfHeight = screen.z * (float)Math.Tan (fieldOfView * Math.PI / 360.0);
			float halfWidth = halfHeight * screenWidth / screenHeight;
			Vector3 local = new Vector3 ((screen.x / screenWidth * 2f - 1f) * halfWidth, (screen.y / screenHeight * 2f - 1f) * halfHeight, screen.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Material : Object
	{
		public Color color = new Color (1f, 1f, 1f, 1f);
		public Texture mainTexture;
	}

	public class Texture : Object
	{
		internal readonly byte[] bytes;

		public Texture () : this (new byte[0])
		{
		}

		internal Texture (byte[] bytes)
		{
			this.bytes = bytes;
		}
	}

	public class Renderer : Component
	{
		Material ownMaterial;

		public bool enabled = true;

		/// <summary>Made on first use.</summary>
		public Material material {
			get {
				if (ownMaterial == null) {
					ownMaterial = new Material ();
				}
				return ownMaterial;
			}
			set { ownMaterial = value; }
		}
	}

	public class TrailRenderer : Renderer
	{
	}

	public enum ForceMode
	{
		Impulse
	}

	/// <summary>No physics is simulated: an impulse changes the velocity of a body of mass 1.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce (Vector3 force, ForceMode mode)
		{
			velocity = velocity + force;
		}
	}

	/// <summary>Plays for its clip's length (a second unless set), counted in frames' time.</summary>
	public class Animation : Behaviour
	{
		public float clipLength = 1f;
		float playedAt = float.NegativeInfinity;

		public void Play ()
		{
			playedAt = Host.time;
		}

		public bool isPlaying {
			get { return Host.time - playedAt < clipLength; }
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public float speed = 1f;

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.TryGetValue (name, out bool v) && v;
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;

		public float volume = 1f;

		public bool isPlaying {
			get { return playing; }
		}

		public void Play ()
		{
			playing = true;
		}

		public void Stop ()
		{
			playing = false;
		}
	}

	/// <summary>Holds the particles that are set on it; nothing is emitted or drawn.</summary>
	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public float lifetime;
			public Color32 color;
		}

		bool playing;
		List<Particle> held = new List<Particle> ();

		public bool loop = true;
		public int maxParticles = 1000;
		public Color startColor = new Color (1f, 1f, 1f, 1f);

		public bool isPlaying {
			get { return playing; }
		}

		public bool isStopped {
			get { return !playing; }
		}

		public void Play ()
		{
			Play (true);
		}

		public void Play (bool withChildren)
		{
			ForEach (withChildren, p => p.playing = true);
		}

		public void Stop ()
		{
			Stop (true);
		}

		public void Stop (bool withChildren)
		{
			ForEach (withChildren, p => p.playing = false);
		}

		public void Clear (bool withChildren)
		{
			ForEach (withChildren, p => p.held.Clear ());
		}

		void ForEach (bool withChildren, Action<ParticleSystem> action)
		{
			action (this);
			if (!withChildren) {
				return;
			}
			foreach (Transform child in transform) {
				if (child.gameObject.particleSystem != null) {
					child.gameObject.particleSystem.ForEach (true, action);
				}
			}
		}

		public int GetParticles (Particle[] particles)
		{
			int count = Math.Min (particles.Length, held.Count);
			held.CopyTo (0, particles, 0, count);
			return count;
		}

		public void SetParticles (Particle[] particles, int size)
		{
			held = new List<Particle> (particles);
			held.RemoveRange (Math.Min (size, held.Count), held.Count - Math.Min (size, held.Count));
		}
	}
}
