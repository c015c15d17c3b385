/*
 * Shows an integer value on a row of GameObjects. In Addition mode the first value entries are
 * shown, all tinted with one colour chosen by the count. In Switching mode only the entry at
 * value-1 is shown. Update compares value with the last drawn value each frame, so setting value
 * directly or through SetValue takes effect on the next frame, clamped to 0..indicators.Length.
 */
using UnityEngine;

public class BlockIndicator : MonoBehaviour
{

	public type indicatorType;

	public enum type
	{
		Addition, 
		Switching
	};

	public GameObject[] indicators;

	public int value;

	public Color[] SpriteColors;

	int prev = -1;

	void Awake ()
	{
		// Recording the Inspector value here keeps Check from redrawing until value changes; Start
		// draws the first state itself.
		prev = value;
	}

	void Start ()
	{
		value = Mathf.Clamp (value, 0, indicators.Length);
		UpdateBlockIndicator ();
	}

	void OnEnable ()
	{
		Check ();
	}
	
	void Update ()
	{
		Check ();
	}

	void Check ()
	{
		if (value != prev) {
			int val = value;
			prev = value;
			
			if (val < 0) {
				val = 0;
			}
			
			// The upper bound is Length rather than Length-1 because in Addition mode value counts
			// how many blocks are shown.
			if (val > indicators.Length) {
				val = indicators.Length;
			}
			
			value = val;
			UpdateBlockIndicator (val);
		}
	}

	public void SetValue (int val)
	{
		value = val;
	}

	void UpdateBlockIndicator ()
	{
		UpdateBlockIndicator (value);
	}

	void UpdateBlockIndicator (int count)
	{
		int i = 0;
		Color c = new Color (255f, 255f, 255f, 255f);
		switch (indicatorType) {
		case type.Addition:
		
			// The colour index is count-1, so value 3 uses SpriteColors[2]; with count 0, or fewer
			// colours than count, the default tint stays.
			if (count > 0 && SpriteColors.Length >= count) {
				c = SpriteColors [count - 1];
			}

			for (i = 0; i < count; i++) {
				SetActiveObject (indicators [i], true, c);
			}
			
			i = count;
			for (; i < indicators.Length; i++) {
				SetActiveObject (indicators [i], false, c);
			}
			
			break;
		case type.Switching:
		
			i = 0;
			foreach (GameObject obj in indicators) {
				// With value 1 only indicators[0] is shown; with value 0 every indicator is
				// hidden.
				if (count - 1 == i) {
					SetActiveObject (indicators [i], true, c);
				} else {
					SetActiveObject (indicators [i], false, c);
				}
				i++;
			}
		
			break;
		}
	}

	void SetActiveObject (GameObject target, bool active, Color c)
	{
		if (target == null) {
			return;
		}
		
		if (target.GetComponent<UISprite> () != null) {
			target.GetComponent<UISprite> ().color = c;
		}
		
		target.SetActive (active);
	}
}
