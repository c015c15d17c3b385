// Stand-in for the NGUI UI library: the widgets, button, toggle, slider, camera touch point and
// tweens that the scripts call. Nothing is drawn or animated: the scene's tween-finished callbacks
// are called by the host (the example's typed lines, or a test).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color (1f, 1f, 1f, 1f);
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
}

/// <summary>Disabling the button turns off its collider, so it takes no taps.</summary>
public class UIButton : MonoBehaviour
{
	bool buttonEnabled = true;

	public Color defaultColor = new Color (1f, 1f, 1f, 1f);
	public Color disabledColor = new Color (0.5f, 0.5f, 0.5f, 1f);

	public bool isEnabled {
		get { return buttonEnabled; }
		set {
			buttonEnabled = value;
			if (collider != null) {
				collider.enabled = value;
			}
		}
	}
}

/// <summary>A method of a behaviour that a widget calls when its value changes.</summary>
public class EventDelegate
{
	readonly MonoBehaviour target;
	readonly string methodName;

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public static void Execute (List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray ()) {
			d.target.GetType ().GetMethod (d.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes).Invoke (d.target, null);
		}
	}
}

/// <summary>Setting a new value runs onChange with current set to this toggle; Start takes startsActive.</summary>
public class UIToggle : MonoBehaviour
{
	/// <summary>The toggle whose change callback is running.</summary>
	public static UIToggle current;

	bool state;

	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate> ();

	public bool value {
		get { return state; }
		set {
			if (state == value) {
				return;
			}
			state = value;
			UIToggle previous = current;
			current = this;
			EventDelegate.Execute (onChange);
			current = previous;
		}
	}

	void Start ()
	{
		state = !startsActive;
		value = startsActive;
	}
}

/// <summary>The value stays within 0 and 1; a new value, and the start, run onChange with current set to this bar.</summary>
public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose change callback is running.</summary>
	public static UIProgressBar current;

	float amount;

	public List<EventDelegate> onChange = new List<EventDelegate> ();

	public float value {
		get { return amount; }
		set {
			float clamped = Mathf.Clamp01 (value);
			if (amount == clamped) {
				return;
			}
			amount = clamped;
			Changed ();
		}
	}

	/// <summary>onChange runs once at start too, so what it fills shows the first value.</summary>
	void Start ()
	{
		Changed ();
	}

	void Changed ()
	{
		UIProgressBar previous = current;
		current = this;
		EventDelegate.Execute (onChange);
		current = previous;
	}
}

public class UISlider : UIProgressBar
{
}

public class UICamera : MonoBehaviour
{
	public static Vector2 lastTouchPosition;
}

/// <summary>A tween runs while it is enabled; its factor is where it stands, 0 at the beginning.</summary>
public class UITweener : MonoBehaviour
{
	public float tweenFactor;

	public void ResetToBeginning ()
	{
		tweenFactor = 0f;
	}

	public void Play ()
	{
		enabled = true;
	}
}

public class TweenAlpha : UITweener
{
}

public class TweenColor : UITweener
{
}

public class TweenPosition : UITweener
{
}

public class TweenTransform : UITweener
{
}
