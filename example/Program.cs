using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads the main scene on the stand-in host, runs its frames and turns typed lines
/// into taps, touches and the scene's tween callbacks. After each line it prints what the player
/// sees.
/// </summary>
public static class Program
{
	const float frameTime = 0.1f;

	public static void Main ()
	{
		MainScene scene = new MainScene ();
		scene.Load ();
		// The blocks poll their value, so they show the first frame's status from the second on.
		Host.Frame (frameTime);
		Host.Frame (frameTime);
		Console.WriteLine (Status (scene));

		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			if (words [0] == "quit") {
				break;
			}
			if (Run (words)) {
				Console.WriteLine (Status (scene));
				// What OnGUI drew in the last frame: the debug overlay.
				foreach (string drawn in Host.labels) {
					Console.Write ("overlay:\n" + drawn);
				}
			}
		}
		Host.Quit ();
	}

	static bool Run (string[] words)
	{
		switch (words [0]) {
		case "frames":
			int count = words.Length > 1 ? int.Parse (words [1], CultureInfo.InvariantCulture) : 1;
			for (int i = 0; i < count; i++) {
				Host.Frame (frameTime);
			}
			return true;
		case "pause":
		case "resume":
			Host.Pause (words [0] == "pause");
			break;
		case "tilt":
			if (words.Length < 4) {
				Console.WriteLine ("usage: tilt x y z");
				return false;
			}
			Host.Tilt (new Vector3 (Number (words [1]), Number (words [2]), Number (words [3])));
			break;
		case "look":
			if (words.Length > 1 && Find (words [1]) != null) {
				Look (Find (words [1]), string.Empty);
			}
			return false;
		case "slide":
			GameObject widget = words.Length > 2 ? Find (words [1]) : null;
			if (widget == null) {
				Console.WriteLine ("usage: slide <object> <value>");
				return false;
			}
			// A finger moving the slider, or a tap setting the toggle: its onChange runs.
			if (widget.GetComponent<UIToggle> () != null) {
				widget.GetComponent<UIToggle> ().value = bool.Parse (words [2]);
			} else {
				widget.GetComponent<UIProgressBar> ().value = Number (words [2]);
			}
			break;
		case "press":
		case "drag":
		case "release":
			if (words.Length < 4) {
				Console.WriteLine ("usage: " + words [0] + " <object> x y");
				return false;
			}
			GameObject touched = Find (words [1]);
			if (touched == null) {
				return false;
			}
			Vector2 point = new Vector2 (Number (words [2]), Number (words [3]));
			if (words [0] == "press") {
				Host.Press (touched, point);
			} else if (words [0] == "drag") {
				Host.Drag (touched, point);
			} else {
				Host.Release (touched, point);
			}
			break;
		default:
			if (words.Length < 2) {
				Console.WriteLine ("usage: <object> <method> [value] | frames N | press|drag|release <object> x y | look <object> | slide <object> <value> | tilt x y z | pause | resume | quit");
				return false;
			}
			GameObject target = Find (words [0]);
			if (target == null) {
				return false;
			}
			if (words.Length > 2) {
				target.SendMessage (words [1], Value (string.Join (" ", words, 2, words.Length - 2)));
			} else {
				target.SendMessage (words [1]);
			}
			break;
		}
		Host.Frame (frameTime);
		return true;
	}

	static GameObject Find (string name)
	{
		GameObject found = GameObject.Find (name);
		if (found == null) {
			Console.WriteLine ("no active object " + name);
		}
		return found;
	}

	static float Number (string text)
	{
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	static string Colour (Color c)
	{
		return string.Format (CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", c.r, c.g, c.b, c.a);
	}

	/// <summary>
	/// One line for the object and for each of its active children, depth first: its name, position
	/// and rotation, and what its parts show.
	/// </summary>
	static void Look (GameObject g, string indent)
	{
		List<string> parts = new List<string> ();
		if (g.GetComponent<UILabel> () != null) {
			parts.Add ("label \"" + g.GetComponent<UILabel> ().text + "\" " + Colour (g.GetComponent<UILabel> ().color));
		}
		if (g.GetComponent<UISprite> () != null) {
			parts.Add ("sprite " + Colour (g.GetComponent<UISprite> ().color));
		}
		if (g.GetComponent<BlockIndicator> () != null) {
			parts.Add ("blocks " + g.GetComponent<BlockIndicator> ().value);
		}
		if (g.GetComponent<UIProgressBar> () != null) {
			parts.Add ("slider " + g.GetComponent<UIProgressBar> ().value.ToString ("0.000", CultureInfo.InvariantCulture));
		}
		if (g.GetComponent<UIToggle> () != null) {
			parts.Add ("toggle " + g.GetComponent<UIToggle> ().value);
		}
		if (g.GetComponent<Camera> () != null) {
			parts.Add ("field of view " + g.GetComponent<Camera> ().fieldOfView.ToString ("0.0", CultureInfo.InvariantCulture));
		}
		if (g.GetComponent<BlurEffect> () != null) {
			parts.Add (g.GetComponent<BlurEffect> ().enabled ? "blur on" : "blur off");
		}
		if (g.GetComponent<UITweener> () != null && g.GetComponent<UITweener> ().enabled) {
			parts.Add ("tween playing");
		}
		if (g.GetComponent<Collider> () != null && !g.GetComponent<Collider> ().enabled) {
			parts.Add ("collider off");
		}
		if (g.GetComponent<Renderer> () != null && g.GetComponent<ParticleSystem> () == null) {
			parts.Add (g.GetComponent<Renderer> ().material.mainTexture != null ? "texture loaded" : "no texture");
		}
		if (g.GetComponent<AudioSource> () != null) {
			AudioSource audio = g.GetComponent<AudioSource> ();
			parts.Add ((audio.isPlaying ? "sound playing" : "sound stopped") + " volume " + audio.volume.ToString ("0.00", CultureInfo.InvariantCulture));
		}
		if (g.GetComponent<ParticleSystem> () != null) {
			ParticleSystem system = g.GetComponent<ParticleSystem> ();
			parts.Add (system.isPlaying ? "particles playing" : "particles stopped");
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[system.maxParticles];
			int count = system.GetParticles (particles);
			for (int i = 0; i < count; i++) {
				parts.Add ("alpha " + particles [i].color.a);
			}
		}
		Console.WriteLine ("{0}{1} at {2} turned {3}{4}", indent, g.name, g.transform.position, g.transform.eulerAngles, parts.Count > 0 ? ": " + string.Join (", ", parts) : string.Empty);
		foreach (Transform child in g.transform) {
			if (child.gameObject.activeSelf) {
				Look (child.gameObject, indent + "  ");
			}
		}
	}

	/// <summary>A typed value: a bool, an int, a float or else a string.</summary>
	static object Value (string text)
	{
		if (bool.TryParse (text, out bool b)) {
			return b;
		}
		if (int.TryParse (text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) {
			return i;
		}
		if (float.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) {
			return f;
		}
		return text;
	}

	/// <summary>The blocks that the indicator shows from the next frame on.</summary>
	static int Shown (BlockIndicator blocks)
	{
		return Math.Max (0, Math.Min (blocks.value, blocks.indicators.Length));
	}

	/// <summary>
	/// The name, money and weight labels, the hunger and mood blocks, the move mode, and the
	/// message when its fade has been started since the last line (the fade then counts as played).
	/// </summary>
	public static string Status (MainScene scene)
	{
		string message = string.Empty;
		TweenAlpha fade = scene.messageLabel.GetComponent<TweenAlpha> ();
		if (fade.enabled) {
			message = "  message: " + scene.messageLabel.text;
			fade.enabled = false;
		}
		return string.Format ("{0}  {1}  {2}kg  hunger {3}/5  mood {4}/5  {5}{6}",
			scene.nameLabel.text, scene.moneyLabel.text, scene.weightLabel.text,
			Shown (scene.hungerIndicator), Shown (scene.moodIndicator), scene.tunaMoveManager.modeType, message);
	}
}
