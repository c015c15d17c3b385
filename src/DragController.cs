/*
 * Rotates targetObject's transform from drag deltas: a vertical drag changes the X pitch and a
 * horizontal drag turns around Y. X angles inside two bands are snapped to the nearest limit.
 */
using UnityEngine;

public class DragController : MonoBehaviour
{
	public GameObject targetObject;
	
	Transform TrackingObject;

	public bool IsEnable = true;


	/// <summary>
	/// Degrees per unit of drag delta; at 0.1, a vertical delta of 50 tilts X by 5 degrees.
	/// </summary>
	public float MovingCoefficient = 0.1f;          //移動係数

	//角度制限
	public float AngleMaxDown = 20f;
	public float AngleMaxUpper = 300f;
	
	public float AngleCorrect = 90f;
	
	public bool DebugPrint;
	string print;
	
	// Use this for initialization
	void Start ()
	{
		if (targetObject == null) {
			return;
		}
		
		TrackingObject = targetObject.transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (DebugPrint && IsEnable && TrackingObject != null) {
			SendDebug.Message (new string[ 2 ] { "CameraEulerAngles", TrackingObject.eulerAngles.ToString () });
		}
	}

	void OnDrag (Vector2 delta)
	{
		
		//無効の場合は無視
		if (!IsEnable) {
			return;
		}
		
		//トラッキング対象が無くなったら終了
		if (targetObject == null || TrackingObject == null) {
			// Once the target is gone the component switches itself off, and only setting IsEnable
			// again turns it back on.
			IsEnable = false;
			return;
		}

		Vector3 cameraAngle = TrackingObject.eulerAngles;
	
		float moveX = cameraAngle.x;
		float moveY = cameraAngle.y;
		float moveZ = cameraAngle.z;
	
		// Dragging up raises the X angle and dragging right lowers the Y angle.
		moveX += delta.y * MovingCoefficient;
		moveY -= delta.x * MovingCoefficient;
	
		Quaternion rot = Quaternion.Euler (moveX, moveY, moveZ);
	
		//rotをトランスフォーム用に変換する
		Vector3 angle = rot.eulerAngles;
	
		//移動結果の角度が制限範囲内に収まっているかチェックする
		//X軸回転が上限角からAngleCorrectの範囲内の場合、X軸を上限角度に補正する
		if (angle.x < AngleMaxUpper && angle.x >= AngleMaxUpper - AngleCorrect) {
			// eulerAngles gives X in 0..360, so with the defaults any X from 210 up to just under
			// 300 is set to 300.
			rot = Quaternion.Euler (AngleMaxUpper, angle.y, angle.z);
		}
	
		//X軸回転が下限角からAngleCorrectの範囲内の場合、X軸を下限角度に補正する
		if (angle.x > AngleMaxDown && angle.x <= AngleMaxDown + AngleCorrect) {
			// With the defaults any X above 20 up to 110 is set to 20; X between 110 and 210 is
			// not adjusted.
			rot = Quaternion.Euler (AngleMaxDown, angle.y, angle.z);
		}
	
		TrackingObject.localRotation = rot;
	
	}

}
