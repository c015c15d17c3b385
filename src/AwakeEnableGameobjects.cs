/*
 * Activates every non-null GameObject in the assigned array once, when this component awakes.
 */
using UnityEngine;

public class AwakeEnableGameobjects : MonoBehaviour {
	public GameObject[] gameObjects;

	// Use this for initialization
	void Awake () {
		foreach(GameObject g in gameObjects) {
			if(g != null)  {
				g.gameObject.SetActive(true);
			}
		}
	}
}
