/*
 * Eases the attached camera's field of view toward FOV each frame, remembering the starting angle
 * as the default.
 */
using UnityEngine;

//FOVのディレイをする
public class DelayFOV : MonoBehaviour
{
	public float FOV;
	public float speed = 1F;
	
	private Camera camera;
	private float defaultFOV;
	
	void Awake ()
	{
		camera = gameObject.camera;
		
		FOV = camera.fieldOfView;
		defaultFOV = FOV;
	}
	
	void Update ()
	{
		float tmp = camera.fieldOfView;
		// Covers deltaTime*speed of the remaining gap per frame, e.g. 60 toward 90 at 0.1 gives
		// 63.
		camera.fieldOfView = Vector2.Lerp(
			new Vector2(0, tmp),
			new Vector2(0, FOV),
			Time.deltaTime * speed
		).y;
	}
	
	public void SetFOV (float val) {
		FOV = val;
	}
	
	public void SetDefaultFOV () {
		FOV = defaultFOV;
	}
}
