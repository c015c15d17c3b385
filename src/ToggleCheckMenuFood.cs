/*
 * Enables or disables a food menu entry's box collider and tints its sprite, depending on whether
 * the character status reports that food type as unlocked; the check repeats every frame.
 */
using UnityEngine;

public class ToggleCheckMenuFood : MonoBehaviour {

	// 初期化
	public CharactorStatus charactorStatus;
	public ConstTuna.FoodType foodType;
	public UISprite toggleTarget;
	public Color enableColor;
	public Color disableColor;
	

	private BoxCollider collider;

	// Use this for initialization
	private void OnEnable () {
		// Fetched on each enable, before the first check uses it.
		collider = gameObject.GetComponent<BoxCollider>();
		CheckUpdate();
	}
	
	// Update is called once per frame
	private void Update () {
		CheckUpdate();
	}

	private void CheckUpdate(){
		// エサが解放されていればヒットする
		if(charactorStatus.CheckDoAte(foodType)){
			collider.enabled = true;
			toggleTarget.color = enableColor;
		}else{
			collider.enabled = false;
			toggleTarget.color = disableColor;
		}
	}
	
}
