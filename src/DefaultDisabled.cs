/*
 * At Start, when IsActive is set, hides the object: a UILabel gets alpha 0 and its TweenAlpha is
 * disabled while the object stays active, and any other object is deactivated.
 */
using UnityEngine;

public class DefaultDisabled : MonoBehaviour
{
	public bool IsActive = true;
	// Use this for initialization
	void Start ()
	{
		if (IsActive) {
			if (gameObject.GetComponent<UILabel> () != null) {
			
				Color c = gameObject.GetComponent<UILabel> ().color;
				gameObject.GetComponent<UILabel> ().color = new Color (c.r, c.g, c.b, 0);
				if (gameObject.GetComponent<TweenAlpha> () != null) {
					gameObject.GetComponent<TweenAlpha> ().enabled = false;
				}
			} else {
			
				gameObject.SetActive (false);
			
			}
		}
	}
}
