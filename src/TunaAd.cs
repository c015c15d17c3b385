/*
 * Handles taps on an advert board. The first tap swings the main camera to face rotateTarget and
 * sets its field of view to FOV, and a later tap opens URL. RotateAd saves the camera's previous
 * look target and look flag, so that LeaveAd, reached through cancelClicked, can restore them and
 * hide the canceler. Start must run first to fetch the camera's DelayTransition and DelayFOV.
 */
using UnityEngine;

public class TunaAd : MonoBehaviour {

	public float FOV;
	public string URL;
	public Camera mainCamera;
	public GameObject rotateTarget;
	public GameObject canceler;
	public Collider adCollider;

	private DelayTransition mainCameraDelayTransition;
	private DelayFOV mainCameraDelayFOV;
	
	private	GameObject prevRotateTarget = null;
	private bool prevLookAt = false;
	private bool isRotateMe = false; 

	// Use this for initialization
	void Start () {
		isRotateMe = false;
		mainCameraDelayTransition = mainCamera.gameObject.GetComponent<DelayTransition>();
		mainCameraDelayFOV = mainCamera.gameObject.GetComponent<DelayFOV>();
	}

	// クリックイベント
	public void clicked() {
		if(! isRotateMe) {
			RotateAd();
		}else if(adCollider == null) {
			OpenAd();
		}
	}

	// @return void 
	public void clickedAd() {
		if(isRotateMe) {
			OpenAd();
		}else {
			RotateAd();
		}
	}
	
	// 広告を開く
	// @return void 
	private void OpenAd() {
		// Nothing opens when URL is empty.
		if(URL != string.Empty) {
			Application.OpenURL(URL);
		}
	}

	// キャンセルボタンを押したとき
	// @return void 
	public void cancelClicked() {
		LeaveAd();
	}

	// 看板の方を向く
	// @return void 
	private void RotateAd() {
		isRotateMe = true;
		
		// Captured before being overwritten below, so that LeaveAd can put the camera back.
		prevRotateTarget = mainCameraDelayTransition.TargetRotate;
		prevLookAt = mainCameraDelayTransition.IsActiveLookAt;
		mainCameraDelayFOV.SetFOV(FOV);

		mainCameraDelayTransition.TargetRotate = rotateTarget;
		mainCameraDelayTransition.EnableLookAt();
		
		canceler.SetActive(true);
	}
	
	// 看板から離れる
	// @return void 
	private void LeaveAd() {
		isRotateMe = false;
		
		if(prevLookAt) {
			mainCameraDelayTransition.EnableLookAt();
		}else {
			mainCameraDelayTransition.DisableLookAt();
		}
		mainCameraDelayFOV.SetDefaultFOV();
		mainCameraDelayTransition.TargetRotate = prevRotateTarget;
		canceler.SetActive(false);
	}

}
