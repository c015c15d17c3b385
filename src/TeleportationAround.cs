/*
 * Repeatedly teleports this GameObject to a random offset from AroundTarget, with each axis drawn
 * between TeleportationMin and TeleportationMax. Start places it once while it is briefly
 * deactivated. After that, Update counts down a timer and picks a new spot each time it expires,
 * redrawing the wait between loopMoveTimeMin and loopMoveTimeMax.
 */
using UnityEngine;

public class TeleportationAround : MonoBehaviour {

	public GameObject AroundTarget;

	public Vector3 TeleportationMin = Vector3.zero;
	public Vector3 TeleportationMax = Vector3.zero;

	private GameObject MoveEntryPoint;
	public float loopMoveTimeMin = 0.1f;
	public float loopMoveTimeMax = 2f;
	private float loopMoveTimeRemain;
	
	private bool isFirst = true;
	
	// Use this for initialization
	void Awake () {
		MoveEntryPoint = this.gameObject;
		loopMoveTimeRemain = loopMoveTimeMin;
	}
	
	// Use this for initialization
	void Start () {
		// The first placement happens while the object is inactive, so it reappears already at the
		// new spot.
		MoveEntryPoint.SetActive(false);
		SetMoveTarget();
		MoveEntryPoint.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		// Clamps the minimum down to the maximum if the Inspector values are inverted.
		if(loopMoveTimeMin > loopMoveTimeMax) {
			loopMoveTimeMin = loopMoveTimeMax;
		}
		
		Teleportation();
	}

	public	void SetMoveTarget() {
		float x =  Random.Range(TeleportationMin.x,TeleportationMax.x);
		float y =  Random.Range(TeleportationMin.y,TeleportationMax.y);
		float z =  Random.Range(TeleportationMin.z,TeleportationMax.z);
		SetPosition(x,y,z);
		
	}

	void SetPosition(float x, float y, float z) {
		Vector3 vec = AroundTarget.transform.position;
		// Offsets are added to the target's world position, so zero min and max put the object
		// exactly on AroundTarget.
		vec.Set(vec.x + x,vec.y + y,vec.z + z);
		MoveEntryPoint.transform.position = vec;
		
	}
	
	void Teleportation() {
		// 乱数を生成し、一定時間が過ぎたら移動地点を生成する
		loopMoveTimeRemain -= Time.deltaTime;
		if(loopMoveTimeRemain < 0.0f) {
			SetMoveTarget();
			loopMoveTimeRemain = Random.Range(loopMoveTimeMin,loopMoveTimeMax);
		}
		
	}
}
