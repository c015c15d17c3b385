using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests that share it run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts with an empty engine and a PlayerPrefs file of its own, as on a fresh install.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string prefsPath = Path.Combine (Path.GetTempPath (), "tuna-prefs-" + Guid.NewGuid () + ".json");

	protected EngineTest ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_PATH", prefsPath);
		Environment.SetEnvironmentVariable ("AD_SOURCE", null);
		Host.Reset ();
	}

	public void Dispose ()
	{
		File.Delete (prefsPath);
	}

	protected static void Frames (int count, float deltaTime = 0.1f)
	{
		for (int i = 0; i < count; i++) {
			Host.Frame (deltaTime);
		}
	}

	/// <summary>Loads the start's main scene and runs its first frames, as the start does.</summary>
	protected static MainScene StartMainScene ()
	{
		MainScene scene = new MainScene ();
		scene.Load ();
		Frames (2);
		return scene;
	}

	/// <summary>Quits, as the player closing the game, and starts the game again.</summary>
	protected static MainScene Restart ()
	{
		Host.Quit ();
		Host.Reset ();
		return StartMainScene ();
	}

	protected static GameObject Make (string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject g = new GameObject (name);
		if (parent != null) {
			g.transform.parent = parent.transform;
		}
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	/// <summary>That script of the active object of that name.</summary>
	protected static T Find<T> (string name) where T : class
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	protected static List<GameObject> Children (GameObject parent)
	{
		List<GameObject> children = new List<GameObject> ();
		foreach (Transform child in parent.transform) {
			children.Add (child.gameObject);
		}
		return children;
	}
}
