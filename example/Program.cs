using System;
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
			Vector2 point = new Vector2 (float.Parse (words [2], CultureInfo.InvariantCulture), float.Parse (words [3], CultureInfo.InvariantCulture));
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
				Console.WriteLine ("usage: <object> <method> [value] | frames N | press|drag|release <object> x y | pause | resume | quit");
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
