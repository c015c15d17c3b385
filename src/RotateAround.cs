/*
 * Orbits this object around aroundTarget, about its own up axis, at speedMax degrees per second,
 * and skips frames when the speed is zero.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour {

	public GameObject aroundTarget;
	float speed;

	public float speedMax = 1.0f;

	// Update is called once per frame
	void Update () {

		speed = speedMax;
		if(speed == 0) {
			return;
		}
		
		transform.RotateAround(aroundTarget.transform.position,transform.up,speed * Time.deltaTime);
	}
}
