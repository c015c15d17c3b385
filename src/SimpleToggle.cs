/*
 * Holds one boolean, reset to defaultChecked in Awake, with parameterless methods that flip, set
 * or clear it.
 */
using UnityEngine;

public class SimpleToggle : MonoBehaviour
{
	public bool isChecked;
	public bool defaultChecked;
	
	void Awake ()
	{
		isChecked = defaultChecked;
	}
	
	public void toggle ()
	{
		isChecked = !isChecked;
	}
	
	public void active ()
	{
		isChecked = true;
	}
	
	public void passive ()
	{
		isChecked = false;
	}
	
}
