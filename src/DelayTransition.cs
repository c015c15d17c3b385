/*
 * Eases one object toward a target position and another toward facing a target each frame, rather
 * than snapping. Update turns first, then moves. Each step refreshes its distance field before
 * checking its enable flag, so distances stay current even while that motion is disabled. Awake
 * defaults both controlled objects to this GameObject and the look target to the move target.
 * Other scripts retarget it by assigning TargetPosition or TargetRotate, and switch motion with
 * the Enable, Disable and Toggle methods.
 */
using UnityEngine;

public class DelayTransition : MonoBehaviour {

	//
	// Unityボックスで指定
	//

	public GameObject TargetPosition;			// 移動方向(位置)
	public GameObject TargetRotate;				// 見る方向(向き)
	public GameObject ControllPosition;			// 制御する方(位置)
	public GameObject ControllRotate;			// 制御する方(向き)

	/// <summary>
	/// Straight-line distances from the controlled objects to their targets, rewritten every frame.
	/// Other scripts read distancePosition to detect arrival.
	/// </summary>
	public float distancePosition;
	public float distanceRotate;

	// 真偽値
	public bool IsActiveLookAt = true;		// true:見る方向に向く
	public bool IsActiveMove = true;		// true:移動方向に動く
	
	// 値
	public float MoveSpeed = 1;				// 移動方向に動くスピード
	public float LookSpeed = 1;				// 見る方向に向くスピード

	// Use this for initialization
	void Awake() {
		if(ControllPosition == null) {
			ControllPosition = this.gameObject;
		}
		if(ControllRotate == null) {
			ControllRotate = this.gameObject;
		}
		// Falls back to the move target only when no look target is assigned. If TargetPosition is
		// also null, both stay null and Update does nothing.
		if(TargetRotate == null) {
			TargetRotate = TargetPosition;
		}
	}
	
	// Update is called once per frame
	void Update () {
		LookAtMoveTarget();
		MoveSelf ();
	}

	/// <summary>
	/// Sets the position directly; MoveSelf keeps easing from there on the next frame.
	/// </summary>
	public void SetMoveAt(Vector3 pos) {
		ControllPosition.transform.position = pos;
	}

	public void SetLookAt(Quaternion pos) {
		ControllRotate.transform.rotation = pos;
	}
	
	//////////////////////////////////////
	// Method
	
	// 移動方向の向きに向く
	// @return void 
	void LookAtMoveTarget() {
		if(TargetRotate == null || ControllRotate == null) {
			return;
		}
		UpdateDistanceRotate();

		if(!IsActiveLookAt) {
			return;
		}
		Vector3 pos = (TargetRotate.transform.position - ControllRotate.transform.position);
		// A zero offset has no direction for LookRotation, so the turn is skipped when the
		// controlled object sits exactly on the target.
		if (pos == Vector3.zero)
			return;
		// The Slerp factor is deltaTime times LookSpeed, so each frame closes that fraction of the
		// remaining angle. For example, at 60 fps with LookSpeed 1, each frame closes about 1.7%
		// of the angle. Slerp clamps factors above 1, which snaps straight to the target.
		Vector3 direction = Quaternion.LookRotation(pos).eulerAngles;
		// LookAt
		ControllRotate.transform.localRotation = Quaternion.Slerp(
			ControllRotate.transform.localRotation,
			Quaternion.Euler(direction),
			Time.deltaTime * LookSpeed
			);
	}
	
	
	// デルタタイムを適用して動く
	// @return void 
	void MoveSelf() {
		if(TargetPosition == null || ControllPosition == null) {
			return;
		}
		UpdateDistancePosition();

		if(!IsActiveMove ) {
			return;
		}
		Vector3 pos = (TargetPosition.transform.position - ControllPosition.transform.position);
		
		// Moves by a fraction of the remaining offset, so it slows near the target and never quite
		// arrives. For example, MoveSpeed 1 at 0.02 s per frame covers 2% of the gap each frame.
		if(MoveSpeed > 0.0f) {
			ControllPosition.transform.Translate(pos * MoveSpeed * Time.deltaTime, Space.World);
		}else {
			// With MoveSpeed zero or negative, the whole offset is applied at once, jumping
			// straight onto the target.
			ControllPosition.transform.Translate(pos, Space.World);
		}
	}

	// @return void 
	void UpdateDistanceRotate() {
		if(TargetRotate == null || ControllRotate == null) {
			return;
		}
		// 目的地との距離
		distanceRotate = Vector3.Distance(TargetRotate.transform.position, ControllRotate.transform.position);
	}

	// @return void 
	void UpdateDistancePosition() {
		if(TargetPosition == null || ControllPosition == null) {
			return;
		}
		// 目的地との距離
		distancePosition = Vector3.Distance(TargetPosition.transform.position, ControllPosition.transform.position);
	}

	// @return void 
	public void EnableLookAt() {
		IsActiveLookAt = true;
	}

	// @return void 
	public void DisableLookAt() {
		IsActiveLookAt = false;
	}

	// @return void 
	public void ToggleLookAt() {
		IsActiveLookAt = !IsActiveLookAt;
	}

	// @return void 
	public void EnableActiveMove() {
		IsActiveMove = true;
	}

	// @return void 
	public void DisableActiveMove() {
		IsActiveMove = false;
	}

	// @return void 
	public void ToggleActiveMove() {
		IsActiveMove = ! IsActiveMove;
	}
}
