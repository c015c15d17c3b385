/*
 * Turns a camera from device tilt. Each frame it remaps Input.acceleration and low-pass filters
 * it. After a warm-up it rotates the camera by the change in the normalized filtered vector since
 * the previous frame, snapping the X angle away from two bands. OnGUI can show the vectors for
 * debugging.
 */
using UnityEngine;

public class GyroscopeControll : MonoBehaviour
{

	public GameObject CameraObject;
	
	Transform TrackingObject;

	public bool IsEnable = true;

	/// <summary>
	/// Degrees per unit change of the normalized tilt vector; a change of 0.01 in y turns Y by 1.5
	/// degrees.
	/// </summary>
	float MovingCoefficientX = 80f;
	float MovingCoefficientY = 150f;
	
	//角度制限
	float AngleMaxDown = 20f;
	float AngleMaxUpper = 340f;
		
	float AngleCorrect = 90f;
	Vector3 Prev = Vector3.zero;
	
	public bool DebugPrint;
	string print;

	//===================================
	//GyroSensor
    // 直近のデータを保持するため
    Vector3 _m_vAccel_L;

    // for wait
    int WarmUp = 100;

	// Use this for initialization
	void Start ()
	{
	
		// Returning here leaves TrackingObject null, so Update does nothing even if IsEnable is
		// set later.
		if (!IsEnable) {
			return;
		}
		
		if (CameraObject == null) {
			return;
		}
		
		TrackingObject = CameraObject.transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!IsEnable) {
			return;
		}
		
		if (CameraObject == null || TrackingObject == null) {
			return;
		}
		
		// Rotation starts on the 100th Update call, when this count reaches 0.
		if (WarmUp > 0) {
		    WarmUp--;
		}
		
		

        // 物理デバイスの都合上
        // 横軸は XとYを入れ替える
        Vector3 accel_L = new Vector3 (-Input.acceleration.y,Input.acceleration.x,-Input.acceleration.z);
        
        // 平滑化
        _m_vAccel_L = 0.9f * _m_vAccel_L + 0.1f * accel_L;
        
        // _m_vAccel_L starts at zero and moves 10% toward each new reading, so constant readings
        // of 1 give 0.1, 0.19, 0.271; the warm-up lets it settle before it moves the camera.
        Vector3 accel = _m_vAccel_L;
		
		print = "[Gyroscope]\n" + accel + "\n" + accel_L + "\n" + _m_vAccel_L;
		
		
        // ウォームアップ中は以下の処理を行わない
        if ( WarmUp <= 0 ) {
		
			
			// Only the direction is used, so the size of the acceleration does not change the
			// turn.
			accel.Normalize ();
			
			// Rotation follows the change between frames, so a device held still leaves the camera
			// where it is.
			Vector3 SubPosition = Prev - accel;
			
			Vector3 cameraAngle = TrackingObject.eulerAngles;
		
			float moveX = cameraAngle.x;
			float moveY = cameraAngle.y;
			float moveZ = cameraAngle.z;
		
			moveX -= SubPosition.z * MovingCoefficientX;
			moveY += SubPosition.y * MovingCoefficientY;
		
			Quaternion rot = Quaternion.Euler (moveX, moveY, moveZ);
		
			//rotをトランスフォーム用に変換する
			Vector3 angle = rot.eulerAngles;
		
			//移動結果の角度が制限範囲内に収まっているかチェックする
			//X軸回転が上限角からAngleCorrectの範囲内の場合、X軸を上限角度に補正する
			if (angle.x < AngleMaxUpper && angle.x >= AngleMaxUpper - AngleCorrect) {
				// With these limits, X from 250 up to just under 340 becomes 340, and X above 20
				// up to 110 becomes 20.
				rot = Quaternion.Euler (AngleMaxUpper, angle.y, angle.z);
			}
		
			//X軸回転が下限角からAngleCorrectの範囲内の場合、X軸を下限角度に補正する
			if (angle.x > AngleMaxDown && angle.x <= AngleMaxDown + AngleCorrect) {
				rot = Quaternion.Euler (AngleMaxDown, angle.y, angle.z);
			}
		
			TrackingObject.localRotation = rot;
			
		}
		
		// Stored during the warm-up too, so the first active frame has a previous vector to
		// compare against.
		Prev = accel;
	}
	
	
	void OnGUI ()
	{
		if (DebugPrint) {
			GUI.Label (new Rect (10, 300, 400, 100), print);
		}
	}
	
	
}
