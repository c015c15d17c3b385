using UnityEngine;

/// <summary>
/// Turns ControllRotate to face TargetRotate instantly every frame, with no easing. MoveSelf only
/// checks its flag and its references.
/// </summary>
public class StaticTransition : MonoBehaviour {
	
	//
	// Unityボックスで指定
	//
	
	public GameObject TargetPosition;			// 移動方向(位置)
	public GameObject TargetRotate;				// 見る方向(向き)
	public GameObject ControllPosition;			// 制御する方(位置)
	public GameObject ControllRotate;			// 制御する方(向き)
	
	// 真偽値
	public bool IsActiveLookAt = true;		// true:見る方向に向く
	public bool IsActiveMove = true;		// true:移動方向に動く

	// Use this for initialization
	void Awake() {
		if(ControllPosition == null) {
			ControllPosition = this.gameObject;
		}
		if(ControllRotate == null) {
			ControllRotate = this.gameObject;
		}
		// With no look target set, the move target is also the look target.
		if(TargetRotate == null) {
			TargetRotate = TargetPosition;
		}
	}
	
	// Update is called once per frame
	void Update () {
		LookAtMoveTarget();
		MoveSelf ();
	}
	
	//////////////////////////////////////
	// Method
	
	// 移動方向の向きに向く
	// @return void 
	void LookAtMoveTarget() {
		if(!IsActiveLookAt) {
			return;
		}
		if(TargetRotate == null || ControllRotate == null) {
			return;
		}
		
		// LookAt runs every frame, so the object keeps facing a target that moves.
		ControllRotate.transform.LookAt(TargetRotate.transform.position);
	}
	
	
	// @return void 
	void MoveSelf() {
		if(!IsActiveMove) {
			return;
		}
		if(TargetPosition == null || ControllPosition == null) {
			return;
		}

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
