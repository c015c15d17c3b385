/*
 * Periodically gives a RotateAround a new random speed between randMin and randMax, negated about
 * half the time when enableMinus is set. The first change comes after loopMoveTimeMin, unless
 * workFirst applies one in Start. Later waits are drawn between loopMoveTimeMin and
 * loopMoveTimeMax.
 */
using UnityEngine;

public class TunaRotateRand : MonoBehaviour {
	
	public RotateAround rotateAround;
	
	// ループ処理までにかかる時間
	public float loopMoveTimeMin = 0.1f;
	public float loopMoveTimeMax = 2f;
	private float loopMoveTimeRemain;

	public float randMin;
	public float randMax;
	public bool enableMinus;

	public bool workFirst;
	
	// Use this for initialization
	void Awake () {
		
		loopMoveTimeRemain = loopMoveTimeMin;
	}
	
	// @return void 
	void Start () {
		if(workFirst) {
			SetRandValue();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(loopMoveTimeMin > loopMoveTimeMax) {
			loopMoveTimeMin = loopMoveTimeMax;
		}
		
		loopMoveTimeRemain -= Time.deltaTime;
		if(loopMoveTimeRemain < 0.0f) {
			SetRandValue();
			loopMoveTimeRemain = Random.Range(loopMoveTimeMin,loopMoveTimeMax);
		}
	}

	// @return void 
	private void SetRandValue() {
		float speed = Random.Range(randMin,randMax);
		// Integer Random.Range(0,2) yields 0 or 1, so the sign flips on about half the draws.
		if(enableMinus && Random.Range(0,2) >= 1) {
			speed *= -1;
		}
		rotateAround.speedMax = speed;
	}
}
