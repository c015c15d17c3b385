/*
 * When a press, release or drag on this object matches one of actionTypes, moves dragTarget under
 * the pointer, then enables its collider and plays its particle system. The screen position comes
 * from Input.mousePosition with z set to fixedPositionZ and is converted to world space through
 * cameraObject. Awake fills in missing references and switches the target off. With isDebugMode,
 * Update reports target, root3D scale and camera position through SendDebug every frame.
 */
using UnityEngine;

public class TapEnable : MonoBehaviour
{

	public GameObject dragTarget;
	public Camera cameraObject;
	
	public GameObject root3D;

	public float fixedPositionZ = 1f;
	

	void Awake ()
	{
	
		if (dragTarget == null) {
			// By default the component moves its own object.
			dragTarget = gameObject;
		}
		
		if (cameraObject == null) {
			// Needs an object tagged MainCamera when no camera is assigned.
			cameraObject = GameObject.FindGameObjectWithTag ("MainCamera").camera;
		}
	
	
		// The target starts hidden, with its collider disabled and its particles stopped, until
		// the first matching action.
		DisableDragTarget ();
	}
	
	public enum ActionType
	{
	
		Press,
		Release,
		Drag
	
	}
	
	public bool isDebugMode;
	
	public Vector3 target;
	
	void Update ()
	{
		if (isDebugMode) {
			SendDebug.Message ( new string[ 2 ] {
				"TapEnable:target",
				target.ToString ()
			} );
		
			SendDebug.Message ( new string[ 2 ] {
				"TapEnable:root3D",
				root3D.transform.localScale.ToString ()
			} );

			SendDebug.Message ( new string[ 2 ] {
				"TapEnable:camera",
				cameraObject.transform.localPosition.ToString ()
			} );
		}
	}


	/// <summary>
	/// An empty array makes every input do nothing; duplicate entries make no difference, since
	/// ActionTypeExists stops at the first match.
	/// </summary>
	public ActionType[] actionTypes;

	
	void OnPress (bool pressed)
	{
		if (pressed) {
			if (ActionTypeExists (ActionType.Press)) {
				DoAction ();
			}
		
		} else {
			if (ActionTypeExists (ActionType.Release)) {
				DoAction ();
			}
		}
		
	}
	
	void OnDrag (Vector2 v)
	{
		if (ActionTypeExists (ActionType.Drag)) {
			DoAction ();
		}
		
	}

	void EnableDragTarget ()
	{
		ToggleDragTarget (true);
	}

	void DisableDragTarget ()
	{
		ToggleDragTarget (false);
	}

	void ToggleDragTarget (bool toggle)
	{
		if (dragTarget.collider != null) {
			dragTarget.collider.enabled = toggle;
		}
		
		if (dragTarget.particleSystem != null) {
			if (toggle) {
				dragTarget.particleSystem.Play ();
			} else {
				dragTarget.particleSystem.Stop ();
			}
		}
	}

	bool ActionTypeExists (ActionType type)
	{
		foreach (ActionType t in actionTypes) {
			if (t == type) {
				return true;
			}
		}
	
		return false;
	}

	void DoAction ()
	{
		// The target is moved before it is enabled, so its particles start at the new spot.
		target = GetTargetPosition ();
		SetDragTargetPosition (target);
		EnableDragTarget ();
	}
	
	Vector3 GetTargetPosition ()
	{
	
		Vector3 targetAbsolutePosition = Input.mousePosition;
		
		//突然深くなったz座標の補正;
		Vector3 targetRelativePosition = dragTarget.transform.localPosition;
		targetRelativePosition.x = targetAbsolutePosition.x;
		targetRelativePosition.y = targetAbsolutePosition.y;
		// ScreenToWorldPoint treats z as the distance from the camera, so the target always lands
		// fixedPositionZ units in front of it, whatever its previous depth.
		targetRelativePosition.z = fixedPositionZ;
		
		return targetRelativePosition;
	
	}

	public void SetDragTargetPosition (Vector3 vec)
	{

        dragTarget.transform.position = cameraObject.camera.ScreenToWorldPoint(vec);
		
		// The resulting local x and y are sent to SendDebug on every move, whether or not
		// isDebugMode is set.
		float x = dragTarget.transform.localPosition.x;
		float y = dragTarget.transform.localPosition.y;
		float z = dragTarget.transform.localPosition.z;
		
		SendDebug.Message ( new string[ 2 ] { "TapEnable:x", x.ToString () });
		SendDebug.Message ( new string[ 2 ] { "TapEnable:y", y.ToString () });
		
		//fixed position;

		dragTarget.transform.localPosition = new Vector3 (x, y, z);

	}

}
