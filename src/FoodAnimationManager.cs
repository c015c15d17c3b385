/*
 * Drives one feeding: AnimationStart shows the tagged food, switches the tuna to eating and starts
 * the fall tween. While the tuna is in Ate mode, Update watches its distance to its target and
 * fires TunaFoodCatch when it reaches the food, then TunaReturnFree when it reaches an end target.
 * The catch updates status and either ends eating or, if evolution is due, runs the evolution
 * sequence whose public steps (ShinkaChangeTuna, ShinkaTunaTeleport, ShinkaJingleSE, ShinkaEnd)
 * are invoked from outside. Two flags, reset per feeding, make the catch and the return each run
 * once.
 */
using UnityEngine;

/***    
 * @class   FoodAnimationManager.
 * @brief   エサのアニメーションを制御する.
 * @date    2013/08/05.
*/
public class FoodAnimationManager : MonoBehaviour {

	/** @brief Spawnのディレイ制御用. */
	public DelayTransition tunaDelayTransition;
	/** @brief カメラのディレイ制御用. */
	public DelayTransition mainCameraDelayTransition;
	/** @brief TunaStatus制御用.*/
	public CharactorStatus tunaCharactorStatus;
	/** @brief Spawnから動かすオブジェクト用. */
	public TweenPosition foodFallAnimation;
	/** @brief マグロステートの制御用. */
	public TunaMoveManager tunaMoveManager;
	/** @brief 落下位置指定). */
	public GameObject setFoodParentObject;
	/** @brief 落下位置指定). */
	public GameObject targetTunaEvoPosition;

	/** @brief trueならデバッグ情報を出力する. */
	public bool isDebugPrint = false;

	/** @brief 進化一括管理). */
	public GameObject shinkaRoot;
	/** @brief 進化エフェクト). */
	public ParticleSystem[] shinkaParticles;
	/** @brief 進化 真っ白なやつ). */
	public TweenPosition shinkaWhiteOut;
	/** @brief 進化 終了).*/
	public TweenPosition shinkaShinkaEnd;
	/** @brief マグロを移動させる).*/
	public TweenPosition shinkaTunaTeleport;
	/** @brief エモート 驚<). */
	public GameObject shinkaExclamation;
	/** @brief BGM). */
	public BGM bgm;
	/** @brief shinkaRareSE). */
	private AudioSource shinkaRareSE;
	/** @brief shinkaRareSE1). */
	public AudioSource shinkaRareSE1;
	/** @brief shinkaRareSE2). */
	public AudioSource shinkaRareSE2;
	/** @brief shinkaRareSE3). */
	public AudioSource shinkaRareSE3;
	/** @brief 音再生). */
	public TweenTransform triggerShinkaJingle;
	/** @brief エフェクトの). */
	public ParticleSystem[] shinkaFxRare;
	/** @brief 名前テクスチャ). */
	public ParticleSystem[] shinkaFxName;

	/** @brief RareのテクスチャSpr). */
	public Texture[] shinkaTexRare;
	/** @brief TitleMenu). */
	public SimpleToggle mainMenuSimpleToggle;


	/** @brief エサ オブジェクト). */
	private GameObject foodObject;


	/** @brief エサ もしかしたら食べてる? 捕食). */
	private bool isTunaFoodCatch = false;
	/** @brief エサ 捕食終了). */
	private bool isTunaFoodEnd = false;
	/** @brief マグロ フリーに戻ったって奴です). */
	private bool isTunaReturnFree = false;

	/** @brief 食べるカメラの近さ. */
	private float distancePositionSetAteMoveFood = 0.3f;
	/** @brief エサ終了する位置. */
	private float distancePositionSetAteMoveEnd = 0.5f;


	void Awake() {
		// Kept off so the food does not fall until TunaFoodMove enables it.
		foodFallAnimation.enabled = false;
		
		// Evolution effects stay hidden until a catch triggers evolution.
		shinkaRoot.SetActive(false);
	}

	void Start() {
		triggerShinkaJingle.enabled = false;
	}

	void Update() {

		if (isDebugPrint) {
			SendDebug.Message ("a", tunaDelayTransition.distancePosition.ToString ());
			SendDebug.Message ("b", distancePositionSetAteMoveFood.ToString ());
		}
		
		// Both checks read the tuna's distance to its current target: 0.3 units for the food, and
		// 0.5 for a target tagged MoveTargetAteEnd.
		if (tunaMoveManager.modeType == TunaMoveManager.mode.Ate) {
			if (tunaDelayTransition.distancePosition < distancePositionSetAteMoveFood && tunaMoveManager.flagAteModeFood) {
				TunaFoodCatch();
				
			} else if (tunaDelayTransition.TargetPosition.CompareTag("MoveTargetAteEnd") && tunaDelayTransition.distancePosition < distancePositionSetAteMoveEnd) {
				TunaReturnFree();
				
			}
		}
	}
	
	public void AnimationStart() {
		// フェードアウトが完了するまで押さえておく
		mainMenuSimpleToggle.passive();

		// エサ管理オブジェクトの子供からTagがFoodのオブジェクトを取り出す（１つだけの想定）
		foreach (Transform child in setFoodParentObject.transform) {
			// If several children carry the Food tag, the last one is kept.
			if (child.CompareTag("Food")) {
				foodObject = child.gameObject;
			}
		}

		// 処理
		TunaMoveToAte();
	}
	
	public void TunaMoveToAte() {
		
		// 非表示を解除
		foodObject.SetActive(true);
		
		// マグロを食事動作へ
		tunaMoveManager.SetAteStart();
		
		// Cleared per feeding so the once-only guards in TunaFoodCatch and TunaReturnFree can fire
		// again.
		isTunaFoodCatch = false;
		isTunaFoodEnd = false;
		
		// food落下モーション開始
		TunaFoodMove();
		
	}
	
	public void TunaFoodMove() {
		foodFallAnimation.gameObject.SetActive(true);
		foodFallAnimation.enabled = true;
	}
	
	public void TunaFoodCatch() {
		// Update calls this every frame while the tuna is close to the food, so only the first
		// call acts.
		if (isTunaFoodCatch) {
			return ;
		}
		// 一回切りとする
		isTunaFoodCatch = true;
		
		// EventBlockerを停止　※再開はアニメ完了
		tunaMoveManager.disableEventBLocker();
		
		// Foodタグのオブジェクトを破壊する
		foreach (Transform child in setFoodParentObject.transform) {
			if (child.CompareTag("Food")) {
				Object.Destroy(child.gameObject);
			}
		}
		
		// foodFallAnimationを最初に戻して停止
		foodFallAnimation.ResetToBeginning();
		// Rewound and stopped so the next TunaFoodMove plays the fall from its start.
		foodFallAnimation.enabled = false;

		// 食事ステータス更新
		tunaCharactorStatus.UpdateAteStatus();
		
		// 進化する場合は別アニメーションを実行する
		if(tunaCharactorStatus.CheckEvolution() == false) {
			tunaMoveManager.SetAteMoveEnd();
			
		} else {
			// shinkaRootを有効にしたらアニメーションが開始される
			shinkaWhiteOut.enabled = false;
			// Tuna movement and look-at stop during evolution; TunaReturnFree enables them again.
			tunaDelayTransition.IsActiveMove = false;
			tunaDelayTransition.IsActiveLookAt = false;
			shinkaExclamation.SetActive(true);
			shinkaRoot.SetActive(true);
			
			// 進化実行
			shinkaWhiteOut.enabled = true;
			shinkaShinkaEnd.enabled = true;
			shinkaTunaTeleport.enabled = true;
			
			// BGMフェードアウト
			bgm.SetFadeoutSound();
		}
	}
	
	public void ShinkaChangeTuna() {
		triggerShinkaJingle.enabled = true;
		triggerShinkaJingle.ResetToBeginning();
		
		tunaCharactorStatus.DoEvolution();

		shinkaExclamation.SetActive(false);
		

		//　★のパーティクル マテリアル変更　ゼロ始まりとするため-1する
		int zeroStarRareNumber = tunaCharactorStatus.GetRareDisplayValue();
		// Display rarity is one-based; a value of 3 picks texture index 2, and out-of-range values
		// leave the star textures unchanged.
		zeroStarRareNumber--;
		if (zeroStarRareNumber >= 0 && zeroStarRareNumber < shinkaTexRare.Length) {
			foreach (ParticleSystem shinkaFxRareObj in shinkaFxRare) {
				shinkaFxRareObj.renderer.material.mainTexture = shinkaTexRare[zeroStarRareNumber];
			}
		}


		//　名前のパーティクル マテリアル変更　テクスチャはTunaSettingから引っ張ってくる
		Texture setNameTexture = tunaCharactorStatus.GetTunaSetting().nameTex;
		foreach (ParticleSystem shinkaFxNameObj in shinkaFxName) {
			shinkaFxNameObj.renderer.material.mainTexture = setNameTexture;
		}
		
		// レアによる、進化後のSE分け使用とする
		if (zeroStarRareNumber == 4) {
			shinkaRareSE = shinkaRareSE3;
		}else if (zeroStarRareNumber >= 2) {
			shinkaRareSE = shinkaRareSE2;
		}else {
			shinkaRareSE = shinkaRareSE1;
		}
	}
	
	public void ShinkaTunaTeleport() {
		// ※進化演出終了により再度、LookAt、Moveを下記ポジションへ動作可能にする
		tunaDelayTransition.SetMoveAt(targetTunaEvoPosition.transform.position);
		tunaDelayTransition.SetLookAt(targetTunaEvoPosition.transform.rotation);
	}
	
	public void ShinkaJingleSE() {
		// Uses the source picked in ShinkaChangeTuna, which must have run first.
		shinkaRareSE.Play();
	}
	
	public void ShinkaEnd() {
		// 進化終了
		
		shinkaShinkaEnd.enabled = false;
		shinkaWhiteOut.enabled = false;
		shinkaTunaTeleport.enabled = false;
		
		foreach (ParticleSystem shinkaParticlesBox in shinkaParticles) {
			if (shinkaParticlesBox != null) {
				// Clear(false) empties only this system, not its children; unassigned slots are
				// skipped.
				shinkaParticlesBox.Clear(false);
			}
		}
		shinkaRoot.SetActive(false);
		
		//　BGMを止めて最初から再生でメインBGMスタート
		bgm.StopSound();
		bgm.PlaySound();
		
		TunaReturnFree();
	}
	
	public void TunaReturnFree() {
		
		// Reached from both Update and ShinkaEnd, so the flag limits the return to free movement
		// to once per feeding.
		if (isTunaFoodEnd) {
			return ;
		}
		isTunaFoodEnd = true;

		// Spwanや視点位置情報を再開する
		tunaDelayTransition.EnableActiveMove();
		tunaDelayTransition.EnableLookAt();
		mainCameraDelayTransition.EnableLookAt();
		
		// マグロをfreeに移動させる
		tunaMoveManager.SetFree(false);
	}
}
