/*
 * Switches the BlurEffect on and off with this object by passing activeSelf from OnEnable and
 * OnDisable.
 */
using UnityEngine;

public class ToggleBlurEffectLinkage : MonoBehaviour
{
	public BlurEffect mainCameraBlurEffect;
	
	void OnEnable ()
	{
		SetEffect (gameObject.activeSelf);
	}
	
	void OnDisable ()
	{
		// activeSelf is false only when this object itself was deactivated; disabling just the
		// component, or deactivating a parent, leaves it true.
		SetEffect (gameObject.activeSelf);
	}
	
	void SetEffect (bool enable)
	{
		if (mainCameraBlurEffect == null) {
			return;
		}
		
		mainCameraBlurEffect.enabled = enable;
		
	}
	
}
