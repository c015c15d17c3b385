/*
 * Passes a click on to another object by sending OnClick through target's collider.
 */
using UnityEngine;

public class ColliderSendMessage : MonoBehaviour
{

	public GameObject target;
	
	public void SendOnClick ()
	{
		target.collider.SendMessage("OnClick");
	}
}
