using UnityEngine;

/***    
 * @class   DebugMenuAction.
 * @brief   Debugメニューの表示内容を定義する.
 * @date    2013/08/05.
*/
public class DebugMenuAction : MonoBehaviour {
	/** @brief リアルタイムにて画面更新するか. */
	public bool realtimeUpdate = false;

	/** @brief メインカメラのディレイオブジェクト. */
	public DelayTransition mainCameraDelayTransition;
	/** @brief メインカメラ回転オブジェクト. */
	public UIToggle toggleMainCameraDelayTransition;
	/** @brief デバッグ表示オブジェクト. */
	public UIToggle toggleOutputDebugPrintLabel;
	/** @brief デバッグ表示オブジェクト. */
	public OutputDebugPrintLabel outputDebugPrintLabel;

	/** @brief カメラの参照. */
	private GameObject[] subCamera;
	/** @brief カメラのオンオフ切り替えUI. */
	public UIToggle toggleSubCamera;
	
	/** @brief Fogスタート位置 スライダー. */
	public UISlider fogStartDistanceSlider;
	/** @brief Fogスタート位置 メータ表記. */
	public UILabel fogStartDistanceLabel;
	/** @brief Fogスタート位置 FROM数値. */
	private float fogStartDistanceFrom = 0.0f;
	/** @brief Fogスタート位置 TO数値. */
	private float fogStartDistanceTo = 200.0f;

	/** @brief Fogエンド位置 スライダー. */
	public UISlider fogEndDistanceSlider;
	/** @brief Fogエンド位置 メータ表記. */
	public UILabel fogEndDistanceLabel;
	/** @brief Fogエンド位置 FROM数値. */
	private float fogEndDistanceFrom = 0.0f;
	/** @brief Fogエンド位置 TO数値. */
	private float fogEndDistanceTo = 200.0f;

	/** @brief メインカメラ LookAt移動速度 スライダー.*/
	public UISlider mainCameraLookSpeedSlider;
	/** @brief メインカメラ LookAt移動速度 メータ表記.*/
	public UILabel mainCameraLookSpeedLabel;
	/** @brief メインカメラ LookAt移動速度 参照オブジェクト.*/
	public DelayTransition mainCameraLookSpeedValue;
	/** @brief メインカメラ LookAt移動速度 FROM数値. */
	private float mainCameraLookSpeedFrom = 1.0f;
	/** @brief メインカメラ LookAt移動速度 TO数値. */
	private float mainCameraLookSpeedTo = 20.0f;

	/** @brief メインカメラ 視野角 参照オブジェクト.*/
	public Camera mainCameraFieldOfView;
	/** @brief メインカメラ 視野角 スライダー.*/
	public UISlider mainCameraFieldOfViewSlider;
	/** @brief メインカメラ 視野角 メータ表記.*/
	public UILabel mainCameraFieldOfViewLabel;
	/** @brief カメラ ディレイFOV FROM数値. */
	private float mainCameraFieldOfViewFrom = 10.0f;
	/** @brief カメラ ディレイFOV TO数値. */
	private float mainCameraFieldOfViewTo = 120.0f;

	/** @brief マグロ回転速度 スライダー. */
	public UISlider targetRotateSpeedSlider;
	/** @brief マグロ回転速度 メータ表記. */
	public UILabel targetRotateSpeedLabel;
	/** @brief マグロ回転オブジェクト. */
	public RotateAround targetRotateSpeedValue;
	/** @brief マグロ回転速度 FROM数値. */
	private float targetRotateSpeedFrom = -120.0f;
	/** @brief マグロ回転速度 TO数値. */
	private float targetRotateSpeedTo = 120.0f;

	/** @brief コントローラー カメラ回転速度 スライダー. */
	public UISlider contorollerLookSpeedSlider;
	/** @brief コントローラー カメラ回転速度 メータ表記. */
	public UILabel contorollerLookSpeedLabel;
	/** @brief コントローラー カメラ回転オブジェクト. */
	public DelayTransition contorollerLookSpeedValue;
	/** @brief コントローラー カメラ回転速度 FROM数値. */
	private float contorollerLookSpeedFrom = 0.0f;
	/** @brief コントローラー カメラ回転速度 TO数値. */
	private float contorollerLookSpeedTo = 10.0f;
	/** @brief コントローラー 視点移動速度 スライダー. */
	public UISlider contorollerMoveSpeedSlider;
	/** @brief コントローラー 視点移動速度 メータ表記. */
	public UILabel contorollerMoveSpeedLabel;
	/** @brief コントローラー 視点移動オブジェクト. */
	public DelayTransition contorollerMoveSpeedValue;
	/** @brief コントローラー 視点移動速度 FROM数値. */
	private float contorollerMoveSpeedFrom = 0.0f;
	/** @brief コントローラー 視点移動速度 TO数値. */
	private float contorollerMoveSpeedTo = 10.0f;
	
	/** @brief マグロ種類切変え スライダー. */
	public ValueRange tunatypeDebugValueRange;
	/** @brief マグロステータス. */
	public CharactorStatus tunatypeCharactorStatus;
	/** @brief マグロステータス 表記. */
	public UILabel tunatypeValue;
	/** @brief マグロ種類 参考. */
	public ConstTuna tunatypeCountObject;

	/** @brief マグロ移動 移動オブジェクト.*/
	public TunaMoveManager tunaMoveManager;
	
	/** @brief マグロステータス 金. */
	public UILabel charactorStatusMoneyValue;
	/** @brief マグロステータス 体重. */
	public UILabel charactorStatusWeightValue;
	/** @brief マグロステータス レア度. */
	public UILabel charactorStatusRareValue;
	/** @brief マグロステータス 進化ゲージ. */
	public UILabel charactorStatusLeftUntilTheEvolution;
	/** @brief マグロステータス エサ使用数. */
	public UILabel charactorStatusBaitCount;
	/** @brief マグロステータス ベクトル量.*/
	public UILabel charactorStatusStemma;

	/// <summary>
	/// Fills every slider and status label from the live values once, so the panel opens showing
	/// the current state.
	/// </summary>
	void Start() {
		Init();
	}

	/// <summary>
	/// With realtimeUpdate on, Init runs every frame, so sliders and status labels follow values
	/// changed elsewhere.
	/// </summary>
	void Update() {
		if (realtimeUpdate == true) {
			Init();
		}
	}
		
	void Init() {

		// ポップアップ表示設定
		toggleOutputDebugPrintLabel.startsActive = outputDebugPrintLabel.IsEnable;

		//　Fogスタート位置初期設定
		fogStartDistanceSlider.value = GetPercentageFromValue(RenderSettings.fogStartDistance, fogStartDistanceFrom, fogStartDistanceTo);

		//　Fogエンド位置初期設定
		fogEndDistanceSlider.value = GetPercentageFromValue(RenderSettings.fogEndDistance, fogEndDistanceFrom, fogEndDistanceTo);

		//　メインカメラ回転オンオフ
		toggleMainCameraDelayTransition.startsActive = mainCameraDelayTransition.IsActiveLookAt;

		//　メインカメラ 回転速度初期設定
		mainCameraLookSpeedSlider.value = GetPercentageFromValue(mainCameraLookSpeedValue.LookSpeed, mainCameraLookSpeedFrom, mainCameraLookSpeedTo);

		//　サブカメラの参照
		subCamera = GameObject.FindGameObjectsWithTag("SubCamera");
		// The toggle takes activeSelf of each SubCamera-tagged object in turn, so the last one
		// found decides. With none tagged, the toggle is left as it was.
		foreach(GameObject obj in subCamera){
			toggleSubCamera.value = obj.gameObject.activeSelf;
		}

		// メインカメラ視野角の初期設定
		mainCameraFieldOfViewSlider.value = GetPercentageFromValue(mainCameraFieldOfView.fieldOfView, mainCameraFieldOfViewFrom, mainCameraFieldOfViewTo);

		//　マグロ速度初期設定
		targetRotateSpeedSlider.value = GetPercentageFromValue(targetRotateSpeedValue.speedMax, targetRotateSpeedFrom, targetRotateSpeedTo);

		//　コントローラー カメラのディレイ速度
		contorollerLookSpeedSlider.value = GetPercentageFromValue(contorollerLookSpeedValue.LookSpeed, contorollerLookSpeedFrom, contorollerLookSpeedTo);

		//　コントローラー 視点移動速度
		contorollerMoveSpeedSlider.value = GetPercentageFromValue(contorollerMoveSpeedValue.MoveSpeed, contorollerMoveSpeedFrom, contorollerMoveSpeedTo);

		//　マグロ種類
		tunatypeDebugValueRange.max = tunatypeCountObject.GetTunaLength();

		// ステータス表示を追加
		charactorStatusMoneyValue.text = tunatypeCharactorStatus.GetMoneyValue().ToString();
		// Weight is shown with five decimals, e.g. 1.5 reads "1.50000".
		charactorStatusWeightValue.text = tunatypeCharactorStatus.GetWeightValue().ToString("0.00000");
		// Rarity shows the display value, then the raw value in parentheses, e.g. display 3 and
		// raw 12 read "3(12)".
		charactorStatusRareValue.text = tunatypeCharactorStatus.GetRareDisplayValue().ToString() + "(" + tunatypeCharactorStatus.GetRareValue().ToString() + ")";
		charactorStatusLeftUntilTheEvolution.text = tunatypeCharactorStatus.GetParamLeftUntilTheEvolution().ToString();
		charactorStatusBaitCount.text = tunatypeCharactorStatus.GetParamBaitCount().ToString();
		charactorStatusStemma.text = tunatypeCharactorStatus.GetStemmaValue().ToString();
	}
	
	/**
	 * 数値からパーセントを割り出す.
	 * @param value 割出したい数値.
	 * @param min パーセントで表示する範囲の最小値.
	 * @param max パーセントで表示する範囲の最大値.
	 * @retun 数値に該当するパーセンテージ.
	 */
	float GetPercentageFromValue(float value, float min, float max) {
		// Maps a value in [min, max] to a 0..1 slider position. Fog 50 in 0..200 gives 0.25, and
		// FOV 65 in 10..120 gives 0.5. Values outside the range give results outside 0..1. min
		// must differ from max, which holds for every range in this class.
		return (value - min) / (max - min);
	}

	/**
	 * パーセントから割り出す.
	 * @param value 割り出したいパーセント.
	 * @param min 値の最小値.
	 * @param max 値の最大値.
	 */
	float GetValueFromPercentage(float value, float min, float max) {
		// Inverse of GetPercentageFromValue. Slider 0.25 in 0..200 gives 50, and slider 0.5 in
		// -120..120 gives 0.
		return (max - min) * value + min;
	}

	/**
	 * カメラmainCameraのディレイを切り替える.
	 */
	public void ToggleCameraDelayTransition() {
		// UIToggle.current is set only while NGUI runs a toggle's change callback, so these
		// methods must be wired to UIToggle events.
		mainCameraDelayTransition.IsActiveLookAt = UIToggle.current.value;
	}

	/**
	 * カメラmainCameraのディレイ速度を切り替える.
	 */
	public void SliderCameraDelayTransition() {
		// UIProgressBar.current is set only during a slider's change callback. Slider 0.5 in 1..20
		// gives 10.5, shown as "10.50".
		float tmp = GetValueFromPercentage(UIProgressBar.current.value, mainCameraLookSpeedFrom, mainCameraLookSpeedTo);
		mainCameraLookSpeedLabel.text = tmp.ToString("0.00");
		mainCameraLookSpeedValue.LookSpeed = tmp;
	}

	/**
	 * Logをポップアップ表示.
	 */
	public void ToggleOutputDebugPrintLabelIsEnable() {
		outputDebugPrintLabel.IsEnable = UIToggle.current.value;
	}

	/**
	 * フォグのオンオフ設定.
	 */
	public void ToggleFog() {
		RenderSettings.fog = UIToggle.current.value;
	}

	/**
	 * フォグ スタート位置.
	 */
	public void SliderFogStartDistance() {
		// The label and RenderSettings get the same value, so the label always matches the fog
		// actually used.
		float tmp = GetValueFromPercentage(UIProgressBar.current.value, fogStartDistanceFrom, fogStartDistanceTo);
		fogStartDistanceLabel.text = tmp.ToString("0.00");
		RenderSettings.fogStartDistance = tmp;
		
	}

	/**
	 * フォグ エンド位置.
	 */
	public void SliderFogEndDistance() {
		float tmp = GetValueFromPercentage(UIProgressBar.current.value, fogEndDistanceFrom, fogEndDistanceTo);
		fogEndDistanceLabel.text = tmp.ToString("0.00");
		RenderSettings.fogEndDistance = tmp;
	}

	/**
	 * カメラmainCameraの視野角を切り替える.
	 */
	public void SliderMainCameraFieldOfView() {
		// Slider 0.5 in 10..120 gives 65, shown as "65.000".
		float tmp = GetValueFromPercentage(UIProgressBar.current.value, mainCameraFieldOfViewFrom, mainCameraFieldOfViewTo);
		mainCameraFieldOfViewLabel.text = tmp.ToString("0.000");
		mainCameraFieldOfView.fieldOfView = tmp;
	}

	/**
	 * TargetTunaの回転速度を切り替える.
	 */
	public void SliderTunaRotateSpeed() {
		// The range runs -120..120, so the slider centre gives 0 and the left half gives negative
		// values.
		float tmp = GetValueFromPercentage(UIProgressBar.current.value, targetRotateSpeedFrom, targetRotateSpeedTo);
		targetRotateSpeedLabel.text = tmp.ToString();
		targetRotateSpeedValue.speedMax = tmp;
	}

	/**
	 * カメラcontorollerのディレイ速度を切り替える.
	 */
	public void SliderContorollerLookSpeed() {
		float tmp = GetValueFromPercentage(UIProgressBar.current.value, contorollerLookSpeedFrom, contorollerLookSpeedTo);
		contorollerLookSpeedLabel.text = tmp.ToString();
		contorollerLookSpeedValue.LookSpeed = tmp;
	}

	/**
	 * カメラcontorollerの視点移動速度を切り替える.
	 * */
	public void SliderContorollerMoveSpeed() {
		float tmp = GetValueFromPercentage(UIProgressBar.current.value, contorollerMoveSpeedFrom, contorollerMoveSpeedTo);
		contorollerMoveSpeedLabel.text = tmp.ToString();
		contorollerMoveSpeedValue.MoveSpeed = tmp;
	}
	
	/**
	 * サブカメラのオンオフ.
	 * */
	public void ToggleSubCamera() {
		// Uses the array cached by the last Init, so SubCamera objects tagged after that are not
		// switched.
		foreach(GameObject obj in subCamera){
			obj.gameObject.SetActive(UIToggle.current.value);
		}
	}

	/**
	 * マグロ種類切替 デバッグ.
	 */
	public void ChangeTunaType() {
		// The upper bound of this value was set in Init from GetTunaLength.
		int tmp = tunatypeDebugValueRange.value;
		tunatypeCharactorStatus.tunaType = tunatypeCountObject.GetTunaTypeById(tmp);
		tunatypeValue.text = tmp.ToString();
	}

	/**
	 * マグロ移動 通常モード.
	 */
	public void ChangeTunaMoveFree() {
		// Same call TunaReturnFree uses to end a meal.
		tunaMoveManager.SetFree(false);
	}

	/**
	 * マグロ移動 食べるモード.
	 */
	public void ChangeTunaMoveAte() {
		tunaMoveManager.SetAteStart();
	}

	/**
	 * マグロ移動 引き寄せモード.
	 */
	public void ChangeTunaMoveLove() {
		tunaMoveManager.SetLove();
	}

	/**
	 * ステータス 金 増やす.
	 */
	public void UpdateCharactorStatusMoneyPlus(){
		// Each press adds or removes 10000.
		tunatypeCharactorStatus.AddMoneyDisplayValue(10000);
	}

	/**  
	 * ステータス 金 減らす.
	 */
	public void UpdateCharactorStatusMoneyMinus(){
		tunatypeCharactorStatus.AddMoneyDisplayValue(-10000);
	}

	/**
	 * ステータス 金 初期化.
	 */
	public void UpdateCharactorStatusMoneyZero(){
		tunatypeCharactorStatus.SetMoneyDisplayValue(0);
	}

	/**
	 * ステータス 金 マックス値.
	 */
	public void UpdateCharactorStatusMoneyMaximum(){
		// 9999999999 exceeds int.MaxValue (2147483647), so this literal is a long.
		tunatypeCharactorStatus.SetMoneyDisplayValue(9999999999);
	}

	/**
	 * ステータス 体重 増やす 1kg.
	 */
	public void UpdateCharactorStatusWeightPlusOne() {
		tunatypeCharactorStatus.AddWeightDisplayValue(1.0f);
	}

	/**
	 * ステータス 体重 減らす 1kg.
	 */
	public void UpdateCharactorStatusWeightMinusOne() {
		tunatypeCharactorStatus.AddWeightDisplayValue(-1.0f);
	}

	/**
	 * ステータス 体重 増やす 10kg.
	 */
	public void UpdateCharactorStatusWeightPlusTen() {
		tunatypeCharactorStatus.AddWeightDisplayValue(10.0f);
	}

	/**
	 * ステータス 体重 減らす 10kg.
	 */
	public void UpdateCharactorStatusWeightMinusTen() {
		tunatypeCharactorStatus.AddWeightDisplayValue(-10.0f);
	}

	/**
	 * ステータス レア度 増やす 1.
	 */
	public void UpdateCharactorStatusRarePlusOne() {
		tunatypeCharactorStatus.AddRareValue(1);
	}

	/**
	 * ステータス レア度 減らす 1.
	 */
	public void UpdateCharactorStatusRareMinusOne() {
		tunatypeCharactorStatus.AddRareValue(-1);
	}

	/**
	 * ステータス レア度 増やす 10.
	 */
	public void UpdateCharactorStatusRarePlusTen() {
		tunatypeCharactorStatus.AddRareValue(10);
	}

	/**
	 * ステータス レア度 減らす 10.
	 */
	public void UpdateCharactorStatusRareMinusTen() {
		tunatypeCharactorStatus.AddRareValue(-10);
	}

	/**
	 * 進化 ゲージ値.
	 */
	public void UpdateCharactorStatusLeftUntilTheEvolutionZero() {
		tunatypeCharactorStatus.SetParamLeftUntilTheEvolutionValue(0);
	}

	/**
	 * 進化 強制進化.
	 */
	public void DoEvolutionForce() {
		// Passes true, unlike the evolution animation, which calls DoEvolution with no argument.
		tunatypeCharactorStatus.DoEvolution(true);
	}

	/**
	 * マグロの発見 フラグ オン.
	 */
	public void TunaDiscoveryAll() {
		// Sets the discovery flag for every prefab in TunaPrefab.
		foreach (GameObject obj in tunatypeCountObject.TunaPrefab){
			tunatypeCharactorStatus.GetTunaSetting(obj).SetDiscovery(true);
		}
	}

	/**
	 * マグロの発見 フラグ 初期化.
	 */
	public void TunaDiscoveryDeleteAll() {
		foreach (GameObject obj in tunatypeCountObject.TunaPrefab){
			tunatypeCharactorStatus.GetTunaSetting(obj).SetDiscovery(false);
		}
	}
}
