/*
 * Exposes parameterless actions on its own GameObject: setting, clearing or flipping its active
 * state, enabling or disabling its collider, and setting the alpha of its renderer material and
 * UISprite to 1 or 0. Start caches the object and its collider in UpdateTarget, then applies the
 * Default flags in this order: collider, alpha, deactivation. The collider and alpha methods use
 * these cached fields, so they rely on Start or an active-state method having run UpdateTarget
 * first.
 */
using UnityEngine;

public class FinishedNotify : MonoBehaviour
{
	public bool DefaultDisableCollider;
	public bool DefaultSetMaterialDepressionAlpha;
	public bool DefaultSetActiveFalse;
	
	GameObject targetGameObject;
	Collider targetCollider;
	
	void Start ()
	{
		UpdateTarget ();
		
		if (DefaultDisableCollider) {
			SetColliderFalse ();
		};
		
		if (DefaultSetMaterialDepressionAlpha) {
			SetMaterialDepressionAlpha ();
		};
		
		if (DefaultSetActiveFalse) {
			SetActiveFalse ();
		};
	}


	//デフォルト対象設定
	void UpdateTarget ()
	{
		targetGameObject = gameObject;
		targetCollider = collider;
	}
	
	//アクティブ化
	public void SetActiveTrue ()
	{
		UpdateTarget ();
		targetGameObject.SetActive (true);
	}
	
	//アクティブ解除
	public void SetActiveFalse ()
	{
		UpdateTarget ();
		targetGameObject.SetActive (false);
	}
	
	//アクティブ交換
	public void SetActiveToggle ()
	{
		UpdateTarget ();
		// activeSelf ignores parents, so this flips the object's own flag even while a parent
		// keeps it hidden.
		targetGameObject.SetActive (!targetGameObject.activeSelf);
	}
	
	public void SetColliderTrue ()
	{
		if (targetCollider != null) {
			targetCollider.enabled = true;
		}
	}
	
	public void SetColliderFalse ()
	{
		if (targetCollider != null) {
			targetCollider.enabled = false;
		}
	}

	//不透明化
	public void SetMaterialImpermeantAlpha ()
	{
		if ((renderer != null) && (renderer.material != null)) {
		
			// renderer.material is this object's own material instance, so other objects that
			// share the material keep their alpha.
			Color c = renderer.material.color;
			c.a = 1.0f;
			renderer.material.color = c;
		
		}
		
		if ((targetGameObject.GetComponent<UISprite> () != null)) {
			Color c = targetGameObject.GetComponent<UISprite> ().color;
			c.a = 1.0f;
			targetGameObject.GetComponent<UISprite> ().color = c;
		}
	}
	
	//透過化
	public void SetMaterialDepressionAlpha ()
	{
		if ((renderer != null) && (renderer.material != null)) {
			Color c = renderer.material.color;
			c.a = 0;
			renderer.material.color = c;
		}
		
		if ((targetGameObject.GetComponent<UISprite> () != null)) {
			Color c = targetGameObject.GetComponent<UISprite> ().color;
			c.a = 0;
			targetGameObject.GetComponent<UISprite> ().color = c;
		}
	}
}
