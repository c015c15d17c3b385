/*
 * Recognises eight swipes, up up down down left right left right, and sets a SimpleToggle's
 * isChecked when the sequence is complete. OnPress records the pointer on press and measures the
 * swipe on release. Swipes shorter than distance are ignored, a matching swipe advances
 * commandCount and a wrong one resets it. Enabling the component starts the sequence again.
 */
using UnityEngine;

public class KonamiCommand : MonoBehaviour
{
	public float defaultDistance;
	float distance;
	
	Vector2 pointerStart;
	Vector2 pointerEnd;
	
	public SimpleToggle simpleToggle;
	
	public enum angle
	{
		UP, DOWN, LEFT, RIGHT
	}
	
	angle pointAngle;
	
	angle[] commands = new angle[ 8 ] {
		angle.UP, angle.UP, angle.DOWN, angle.DOWN, angle.LEFT, angle.RIGHT, angle.LEFT, angle.RIGHT
	};
	
	int commandCount;
	
	void Awake ()
	{
		distance = defaultDistance;
		
		if (simpleToggle == null) {
			if (gameObject.GetComponent<SimpleToggle> () == null) {
				Debug.LogError ("please set <SimpleToggle> object to [" + gameObject.name + "] gameobject");
			} else {
				// Falls back to a SimpleToggle on the same object when none is assigned.
				simpleToggle = gameObject.GetComponent<SimpleToggle> ();
			}
		}
	}
	
	void OnEnable ()
	{
		commandCount = 0;
	}
	
	
	void OnPress (bool pressed)
	{
		if (pressed) {
			// pointerStart only changes when mouse button 0 went down this frame; otherwise the
			// previous start is reused.
			if (Input.GetMouseButtonDown (0)) {
				pointerStart = GetTouchPosition ();
			}
		} else {
			pointerEnd = GetTouchPosition ();
			
			if (Vector2.Distance (pointerStart, pointerEnd) >= distance) {	
				// commandCount goes back to 0 after a success, so this only triggers if the count
				// is left at 8 or more some other way.
				if (commandCount >= commands.Length) {
					Debug.Log ("out of range");
					return;
				}
				
				//ドラッグ方向を判定する。
				float result = Mathf.Atan2 (pointerStart.x - pointerEnd.x, pointerStart.y - pointerEnd.y) / Mathf.PI;
				
				if (result > 0.75 || result < -0.75) {
					pointAngle = angle.UP;
				} else if (result < 0.25 && result > -0.25) {
					pointAngle = angle.DOWN;
				} else if (result >= 0.25 && result <= 0.75) {
					pointAngle = angle.LEFT;
				} else if (result <= -0.25 && result >= -0.75) {
					pointAngle = angle.RIGHT;
				}
				
				if (commands [commandCount] == pointAngle) {
					commandCount++;
					if (commandCount >= commands.Length) {
						commandCount = 0;
						Success ();
					}
				} else {
					// A wrong swipe restarts at the first UP without counting itself, so UP UP UP
					// fails on the third swipe and the next swipe must be UP again.
					commandCount = 0;
				}
			}
		}
	}
	
	void Success ()
	{
		simpleToggle.isChecked = true;
	}

	private Vector2 GetTouchPosition ()
	{

		return UICamera.lastTouchPosition;

	}
	
}
