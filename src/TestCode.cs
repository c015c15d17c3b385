/*
 * Forwards an OnClick message to this object's collider when Enable is called.
 */
using UnityEngine;

public class TestCode : MonoBehaviour
{
	private GameObject target;

	void Awake ()	{
		target = gameObject;
	}

	public void Enable () {
		target.collider.SendMessage ( "OnClick" );
	}
}
