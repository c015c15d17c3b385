/*
 * Keeps an integer within min..max inclusive and steps it by one; a step that would leave the
 * range is ignored, so Increment at max leaves value at max.
 */
using UnityEngine;

public class ValueRange : MonoBehaviour
{
	public int min;
	public int value;
	public int max = 1;

	public void Increment ()
	{
		SetValue (value + 1);
	}
	
	public void Decrement ()
	{
		SetValue (value - 1);
	}
	
	bool SetValue (int val)
	{
	
		if (val < min || val > max) {
			return false;
		}
		
		value = val;
		
		return true;
	
	}
	
	
	
}
