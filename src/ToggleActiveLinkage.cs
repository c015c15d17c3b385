/*
 * Mirrors a SimpleToggle onto GameObjects: toggleTarget objects are active while isChecked is
 * true, and untoggleTarget objects while it is false. Start applies the current state once, then
 * Update polls isChecked and reapplies only when it changes.
 */
using UnityEngine;

public class ToggleActiveLinkage : MonoBehaviour
{
	public SimpleToggle targetSimpleToggle;
	
	public GameObject[] toggleTarget;
	public GameObject[] untoggleTarget;
	
	bool prevActive;
	
	
	void Start ()
	{
		// Without a toggle nothing is ever applied, since Update returns early as well.
		if (targetSimpleToggle == null) {
			return;
		}
		
		prevActive = targetSimpleToggle.isChecked;
		Toggle ();
		
	}
	
	void Update ()
	{
	
		if (targetSimpleToggle == null) {
			return;
		}
	
		if (prevActive != targetSimpleToggle.isChecked) {
			prevActive = targetSimpleToggle.isChecked;
			Toggle ();
		}
	
	}
	
	void Toggle ()
	{
		if (toggleTarget != null) {
			foreach (GameObject obj in toggleTarget) {
				// Null entries in either array are skipped.
				if (obj != null) {
					obj.SetActive (targetSimpleToggle.isChecked);
				}
			}
		}
		
		
		if (untoggleTarget != null) {
			foreach (GameObject obj in untoggleTarget) {
				if (obj != null) {
					obj.SetActive (!targetSimpleToggle.isChecked);
				}
			}
		}
	}
}
