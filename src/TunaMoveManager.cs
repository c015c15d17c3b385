/*
 * A mode machine for the tuna that steers it by retargeting its DelayTransition and switching
 * which tap triggers are active. Start records the tuna's default move and look speeds and forces
 * Free mode. Love is entered through SetLove, SetLoveSecond, Agonize taps and SetLoving, and
 * EndLoving returns to Free. SetAteStart sends the tuna to targetAteStart at changed speeds.
 * Update then switches it to the food once it comes within distancePositionSetAteMoveFood, and
 * SetAteMoveEnd sends it to targetAteEnd.
 */
using UnityEngine;

public class TunaMoveManager : MonoBehaviour {

	public DelayTransition tunaDelayTransition;
	public DelayTransition mainCamera;

	public GameObject TargetFree;
	public GameObject TargetLove;

	public TweenPosition LoveTriggerStart;

	public enum mode {Free,Love,Ate,Evo};

	public GameObject tunaTapTriggerGotoLoveMode;
	public GameObject tunaTapTriggerDoLove;

	public GameObject tunaTapTriggerDoAgonize;
	public int agonizeCount;
	private int agonizeMaxCount = 10;

	public GameObject targetAteStart;
	public GameObject targetAteEnd;

	public GameObject targetFood;

	public GameObject eventAheCollider;
	public TunaAhe ahe;
	public GameObject eventBLocker;

	public TweenPosition timerEndLoving;

	public ParticleSystem loveParticleSystem;
	
	public TunaAnimationManager tunaAnimationManager;
	
	// 動作前のTunaDelayTransition値の保存用
	private float defaultTunaDelayTransitionMoveSpeed;
	private float defaultTunaDelayTransitionLookSpeed;

	//デバッグモード
	public bool isDebugMode;
	
	// Use this for initialization
	public void Awake () {
		// Both tweens stay disabled until SetLove and SetLoving enable them.
		LoveTriggerStart.enabled = false;
		timerEndLoving.enabled = false;
	}

	public void Start() {
		defaultTunaDelayTransitionMoveSpeed = tunaDelayTransition.MoveSpeed;
		defaultTunaDelayTransitionLookSpeed = tunaDelayTransition.LookSpeed;
		// force bypasses the Free guard, because modeType already defaults to Free, the enum's
		// first value.
		SetFree(true);
	}
	
	// Update is called once per frame
	void Update () {

		
		if(modeType == TunaMoveManager.mode.Ate) {
			// Checked every frame while in Ate mode; the flag in SetAteMoveFood makes the switch
			// to food happen only once per meal.
			if(tunaDelayTransition.distancePosition < distancePositionSetAteMoveFood) {
				SetAteMoveFood();
			}
		}
	}

	// @return void 
	public void SetFree_EventTrigger() {
		SetFree(false);
	}

	// @public
	public mode modeType;


	// @return void 
	public void SetFree(bool force) {
		// 変な状況にならないようにする
		if(modeType == mode.Free && !force)  {
			return;
		}
		
		agonizeCount = 0;
		
		// Restores the speeds that SetAteStart scaled.
		tunaDelayTransition.MoveSpeed = defaultTunaDelayTransitionMoveSpeed;
		tunaDelayTransition.LookSpeed = defaultTunaDelayTransitionLookSpeed;
		tunaTapTriggerGotoLoveMode.SetActive(true);
		tunaTapTriggerDoLove.SetActive(false);
		tunaTapTriggerDoAgonize.SetActive(false);
		modeType = mode.Free;

		tunaDelayTransition.TargetPosition = TargetFree;
		tunaDelayTransition.TargetRotate = TargetFree;
	}

	
	// @return void 
	public void SetLove() {
		// 変な状況にならないようにする
		if(modeType == mode.Love)  {
			return;
		}
		
		tunaTapTriggerGotoLoveMode.SetActive(false);
		tunaTapTriggerDoAgonize.SetActive(false);

		modeType = mode.Love;
		// The camera's look-at is turned on here and turned off again in SetLoveSecond.
		mainCamera.IsActiveLookAt = true;
		LoveTriggerStart.enabled = true;
	}

	public void SetLoveSecond() {
		mainCamera.IsActiveLookAt = false;
		LoveTriggerStart.enabled = false;
		tunaDelayTransition.TargetPosition = TargetLove;
		tunaDelayTransition.TargetRotate = TargetLove;
		tunaTapTriggerDoLove.SetActive(true);
	}
	
	//*******************************
	//交尾開始時の呼び出し
	
	// @return void 
	public void Agonize() {
		if(modeType != mode.Love) {
			return;
		}
		// With agonizeMaxCount 10, the eleventh call swaps the agonize trigger for the love
		// trigger.
		agonizeCount++;
		if (agonizeCount > agonizeMaxCount) {
			tunaTapTriggerDoAgonize.SetActive(false);
			tunaTapTriggerDoLove.SetActive(true);
		}
	}

	// @return void 
	public void SetLoving() {

		// Turns on the blocker and the ahe collider while the love effect runs.
		enableEventBLocker();
		tunaTapTriggerDoAgonize.SetActive(false);
		tunaTapTriggerDoLove.SetActive(false);
		agonizeCount = 0;
		
		loveParticleSystem.gameObject.SetActive(true);
		
		timerEndLoving.enabled = true;
	}
	
	// @return void 
	public void EndLoving() {
		
		// Clears the ahe particles first, which also decrements the hunger display if any reaction
		// happened and ahe is unlocked.
		ahe.DeleteAllParticles();
		disableEventBLocker();
		timerEndLoving.enabled = false;
		
		loveParticleSystem.gameObject.SetActive(false);
		
		// Clears the love flag that TunaAnimationManager.TurnLove sets.
		tunaAnimationManager.GetAnimator().SetBool("love",false);
		
		// Unforced, so it does nothing if the mode is already Free.
		SetFree(false);
	}

	//**************************
	// ご飯の位置を決める
	// @var float
	private float distancePositionSetAteMoveFood = 0.9f;
	
	// @return void 
	public void SetAteStart() {
		// 変な状況にならないようにする
		if(modeType == mode.Ate)  {
			return;
		}
	
		// For example, a default MoveSpeed of 1 and LookSpeed of 1 become 0.8 and 1.4, so the tuna
		// turns faster than it closes in.
		tunaDelayTransition.MoveSpeed = defaultTunaDelayTransitionMoveSpeed * 0.8f;
		tunaDelayTransition.LookSpeed = defaultTunaDelayTransitionLookSpeed * 1.4f;
		enableEventBLocker();
		mainCamera.IsActiveLookAt = false;
		tunaTapTriggerGotoLoveMode.SetActive(false);
		tunaTapTriggerDoLove.SetActive(false);
		tunaTapTriggerDoAgonize.SetActive(false);

		// Reset so that the handoff to the food can fire again for this meal.
		flagAteModeFood = false;
		modeType = mode.Ate;
		tunaDelayTransition.TargetPosition = targetAteStart;
		tunaDelayTransition.TargetRotate = targetAteStart;
	}

	// @return void 
	public void SetAteMoveFood() {
		if(flagAteModeFood) {
			return;
		}
		flagAteModeFood = true;
		tunaDelayTransition.TargetPosition = targetFood;
		tunaDelayTransition.TargetRotate = targetFood;
		// Sets the ate animation flag; SetAteMoveEnd clears it.
		tunaAnimationManager.TurnAte();
	}
	
	// @return void 
	public void SetAteMoveEnd() {

		tunaAnimationManager.GetAnimator().SetBool("ate",false);
		tunaDelayTransition.TargetPosition = targetAteEnd;
		tunaDelayTransition.TargetRotate = targetAteEnd;
	}
	
	// @return void 
	public void enableEventBLocker() {
		eventAheCollider.SetActive(true);
		eventBLocker.SetActive(true);
	}
	
	// @return void 
	public void disableEventBLocker() {
		eventAheCollider.SetActive(false);
		eventBLocker.SetActive(false);
	}
	
	// @public
	public bool flagAteModeFood;
}
