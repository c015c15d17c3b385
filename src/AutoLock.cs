/*
 * Switches whether this object takes input. A button is disabled and tinted with its disabled or
 * default color; without a button, the collider is turned off or on instead. DoLock and DoUnlock
 * set the wanted state and clear lockDone, then Check applies it through Locking, unless nothing
 * changed and it is not forced.
 */
using UnityEngine;

public class AutoLock : MonoBehaviour {
	
	/**
	 * @brief lock状態にするかどうかのフラグ
	 */
	private bool isLock;
	
	/**
	 * @brief lockが完了しているかどうかのフラグ
	 */
	private bool lockDone;
	
	/**
	 * @brief 直前にlock状態になっていたかどうかのフラグ
	 */
	private bool prevIsLock;
	
	void Awake() {
		// Starting from the opposite value makes the first Check see a change, so the initial
		// unlocked state really gets applied.
		this.prevIsLock = !this.isLock;
		this.Check();
	}
	
	void Start() {
		this.Check();
	}
	
	void OnEnable() {
		// Re-enabling restores the last applied state and forces it, since prevIsLock already
		// matches and would otherwise skip the reapply.
		this.isLock = this.prevIsLock;
		this.Check(true);
	}
	
	/**
	 * call flow: ・・・ → OnDisable → OnEnable → ・・・
	 */
	void OnDisable() {
		if (this.gameObject.GetComponent<TweenColor>() != null) {
			this.gameObject.GetComponent<TweenColor>().ResetToBeginning();
		}
	}
	
	void Update() {
	}
	
	/**
	 * ロックをかける
	 */
	public void DoLock() {
		this.isLock = true;
		this.lockDone = false;
		this.Check();
	}
	
	/**
	 * ロックを解除する
	 */
	public void DoUnlock() {
		this.isLock = false;
		this.lockDone = false;
		this.Check();
	}
	
	private void Check() {
		this.Check(false);
	}
	
	private void Check(bool force) {
		
		if (this.lockDone && !force) {
			return;
		}
		this.Locking(this.isLock, force);
	}
	
	private void Locking(bool enableLock, bool force) {
		// A state equal to the last applied one needs no work, so it is only marked as done.
		if (this.prevIsLock == enableLock && !force) {
			this.lockDone = true;
			return;
		}
		if (this.gameObject == null) {
			return;
		}
		
		if (this.gameObject.GetComponent<UIButton>() != null) {
			// ボタンの場合はボタンの機能として使用不可をかける(TouchTargetを無効にすればできそうだけど、Txtのみとかは使えないのでやめた)
			this.gameObject.GetComponent<UIButton>().isEnabled = !enableLock;
			if (this.gameObject.GetComponent<UISprite>() != null) {
				if (enableLock) {
					this.gameObject.GetComponent<UISprite>().color = this.gameObject.GetComponent<UIButton>().disabledColor;
				} else {
					this.gameObject.GetComponent<UISprite>().color = this.gameObject.GetComponent<UIButton>().defaultColor;
				}
			}
		} else if (this.gameObject.collider != null) {
			this.gameObject.collider.enabled = !enableLock;
		}
		this.prevIsLock = enableLock;
		this.lockDone = true;
	}
}
