// Stand-in for the NGUI UI library: the widgets, button, toggle, slider, camera touch point and
// tweens that the scripts call. Nothing is drawn or animated: the scene's tween-finished callbacks
// are called by the host (the example's typed lines, or a test).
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

public class UIToggle : MonoBehaviour
{
	/// <summary>The toggle whose change callback is running.</summary>
	public static UIToggle current;

	public bool value;
	public bool startsActive;
}

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose change callback is running.</summary>
	public static UIProgressBar current;

	public float value;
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
