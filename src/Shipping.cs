using UnityEngine;

/***    
 * @class   Shipping.
 * @brief   Shipping演出を制御する.
 * @date    2013/08/09.
*/
public class Shipping : MonoBehaviour {

	/** @brief TunaStatus管理.*/
	public CharactorStatus charactorStatus;

	/** @brief メインシーンに配置されているオブジェクト OFFにする オン用はShippingのモノ利用.*/
	public GameObject[] mainSceneObject;

	/** @brief 売却演出シーンのオブジェクト ノーマル. */
	public GameObject shippingSceneObjectNormal;
	/** @brief 売却演出シーンのオブジェクト エクスペンシブ. */
	public GameObject shippingSceneObjectExpensive;
	/** @brief 売却演出シーンのオブジェクト ウルティメット. */
	public GameObject shippingSceneObjectUltimate;

	/** @brief 売却演出シーンのオブジェクト ノーマル 参照用　サイズ 0.8x. */
	public GameObject shippingSceneObjectNormalTunaBox;
	/** @brief 売却演出シーンのオブジェクト エクスペンシブ 参照用　サイズ 1.2x. */
	public GameObject shippingSceneObjectExpensiveTunaBox;
	/** @brief 売却演出シーンのオブジェクト ウルティメット 参照用　サイズ 2.0x. */
	public GameObject shippingSceneObjectUltimateTunaBox;
	
	/** @brief 売却演出シーンの売却結果表示. */
	public GameObject ResultWindow;


	/** @brief Shippingシーンのオブジェクト. */
	private GameObject shippingSceneObject;
	/** @brief Shippingシーンのオブジェクト. */
	private GameObject tunaBoxObject;
	/** @brief Shippingシーンのオブジェクト. */
	private long selloutPrice;


	/** @brief Shippingのマグロ表示サイズ.*/
	public float boxTunaScale = 4.0f;
	/** @brief Shippingのフェードアウトのスピード調整用.*/
	public float bgmFadeoutSpeed = 1.0f;


	/** @brief 売却演出シーンの売却名. */
	public UILabel resultName;
	/** @brief 売却演出シーンの売却レア度. */
	public BlockIndicator resultRare;
	/** @brief 売却演出シーンの売却重量. */
	public UILabel resultWeight;
	/** @brief 売却演出シーンの売却金額. */
	public UILabel resultPrice;
	

	/** @brief 売却演出シーンのオブジェクトフェードアウト用. */
	public TweenAlpha blackoutToShipping;
	/** @brief 売却演出シーンのオブジェクトフェードイン用. */
	public TweenAlpha blackinToShipping;
	/** @brief 売却演出結果表示用.*/
	public TweenAlpha showresult;
	/** @brief 売却シーンからメインシーンへ戻る時.*/
	public TweenAlpha blackinInitStatus;
	/** @brief Shippingからメインへ戻る際.*/
	public TweenAlpha blackinMainScene;
	/** @brief 始めた時ニューフェイスのマグロだじゃん用.*/
	public TweenAlpha messageStaticNewTuna;
	
	/** @brief BGM用.*/
	public BGM bgm;
	/** @brief BGM メインBGM.*/
	public GameObject bgmMain;
	/** @brief BGM Shipping無味徳.*/
	public GameObject bgmShippingRare1;
	/** @brief BGM Shipping優良.*/
	public GameObject bgmShippingRare2;
	/** @brief BGM Shipping極上.*/
	public GameObject bgmShippingRare3;

	/** @brief BGM 再生．*/
	private GameObject shippingSound;

	/// <summary>
	/// 売却演出画面を開く
	/// </summary>
	public void DoShippingStart() {
		// Only the fade-out tween runs here. The other tweens are off so none fires early, and the
		// result window stays hidden until ShowResult.
		blackoutToShipping.enabled = true;
		blackinToShipping.enabled = false;
		showresult.enabled = false;
		blackinInitStatus.enabled = false;
		blackinMainScene.enabled = false;
		blackoutToShipping.gameObject.SetActive(true);
		ResultWindow.SetActive(false);

		// BGMフェードアウト
		bgm.SetFadeoutSound(bgmFadeoutSpeed);
	}

	/// <summary>
	/// 売却演出を行う
	/// </summary>
	public void DoShipping() {
		// Defaults to Normal. Chara_021 is tested before RARE5, so it gets Ultimate whatever its
		// rank.
		shippingSceneObject = shippingSceneObjectNormal;
		tunaBoxObject = shippingSceneObjectNormalTunaBox;
		shippingSound = bgmShippingRare1;

		// 体重情報
		TunaSetting tunaSetting = charactorStatus.GetTunaSetting(charactorStatus.tunaType);
		resultName.text = tunaSetting.name;
		if (charactorStatus.tunaType == ConstTuna.TunaType.Chara_021) {
			shippingSceneObject = shippingSceneObjectUltimate;
			tunaBoxObject = shippingSceneObjectUltimateTunaBox;
			shippingSound = bgmShippingRare3;

		} else if (tunaSetting.rare == TunaSetting.RareRank.RARE5) {
			shippingSceneObject = shippingSceneObjectExpensive;
			tunaBoxObject = shippingSceneObjectExpensiveTunaBox;
			shippingSound = bgmShippingRare2;	
		}
		
		// 売却演出のマグロボックスにマグロを収める
		GameObject origMaguro = charactorStatus.constTuna.TunaPrefab[(int)charactorStatus.tunaType];
		GameObject newMaguro = Instantiate(origMaguro) as GameObject;
		newMaguro.transform.parent = tunaBoxObject.transform;
		newMaguro.transform.localPosition = origMaguro.transform.localPosition;
		newMaguro.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
		// 回転させる物のだいたい中心に収まるように
		newMaguro.transform.localScale = new Vector3(boxTunaScale, boxTunaScale, boxTunaScale);
		// 生成物の表示
		newMaguro.SetActive(true);
		
		// 売却金額はintを超えるのでlong
		selloutPrice = (long)Mathf.FloorToInt(charactorStatus.GetRareDisplayValue() * charactorStatus.GetWeightValue() * Random.Range(0.8f, 1.2f)) * 10000;
		// With 300000 before this step, Chara_002 gets 300 and Chara_003 gets 1500.
		if (charactorStatus.tunaType == ConstTuna.TunaType.Chara_002) {
			// 最下値
			selloutPrice = Mathf.FloorToInt(selloutPrice/1000);
		}
		if (charactorStatus.tunaType == ConstTuna.TunaType.Chara_003) {
			// 最低値
			selloutPrice = Mathf.FloorToInt(selloutPrice/200);
		}

		// 体重情報及びSelloutPrice情報
		tunaSetting.UpdateWeight(charactorStatus.GetWeightValue());
		// The sale record is stored before the money is added.
		tunaSetting.UpdateSelloutPrice(selloutPrice);
		
		// レアは★表記 ステータス更新
		resultRare.SetValue(charactorStatus.GetRareDisplayValue());
		resultWeight.text = charactorStatus.GetWeightDisplayValue() + "kg";

		// プレイヤー情報加算
		charactorStatus.AddMoneyDisplayValue(selloutPrice);
		resultPrice.text = charactorStatus.GetMoneyDisplayValue(selloutPrice);

		// 売却演出シーンに切り替える.
		foreach(GameObject obj in mainSceneObject){
			obj.gameObject.SetActive(false);
		}
		
		// フェードイン実行
		blackinToShipping.enabled = true;
		showresult.enabled = true;
	}
	
	/// <summary>
	/// シーン内オブジェクトを表示
	/// </summary>
	public void PlayShipping() {
		// shippingSceneObject is chosen in DoShipping, which must run first.
		shippingSceneObject.SetActive(true);
		blackoutToShipping.ResetToBeginning();

		//　BGM 再生
		bgm.StopSound();
		bgm.SetAudio(shippingSound);
		bgm.PlaySound();
	}

	/// <summary>
	/// 結果を表示
	/// </summary>
	public void ShowResult() {
		ResultWindow.SetActive(true);
		blackoutToShipping.gameObject.SetActive(false);
		showresult.ResetToBeginning();
		showresult.enabled = false;
	}


	/// <summary>
	/// 売却演出画面を閉じて最初からに戻る
	/// </summary>
	public void BackToMainStart() {
		
		blackinInitStatus.enabled = true;

		//BGMフェードアウト
		bgm.SetFadeoutSound(bgmFadeoutSpeed);

		// 広告
		AdlantisInterstitial adInterstitial = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AdlantisInterstitial>();
		adInterstitial.enabled = true;
		
		AdLantis.AdSdk.AdlantisInterstitialNative.Instance.Show();
	}
	
	/// <summary>
	/// 売却したマグロを削除、ステータス初期化
	/// </summary>
	public void InitStatus() {
		
		// Shippingシーンに残ってるマグロを排除
		foreach(Transform child in tunaBoxObject.transform) {
			Object.Destroy(child.gameObject);
		}
		
		foreach(GameObject obj in mainSceneObject){
			obj.gameObject.SetActive(true);
		}
		
		// プレイヤーステータスを初期化する
		charactorStatus.Init();
		
		// result窓を非表示に戻す
		ResultWindow.SetActive(false);
		blackinMainScene.enabled = true;


		//　初回・2回目のプレイ以外は新しいマグロのメッセージを表示
		messageStaticNewTuna.ResetToBeginning();
		// The new-fish message shows only from the third play on.
		messageStaticNewTuna.gameObject.SetActive(!charactorStatus.isFirstPlay() && !charactorStatus.isSecondPlay());

		//　BGM
		bgm.StopSound();
		bgm.SetAudio(bgmMain);
		bgm.PlaySound();
	}
	

	/// <summary>
	/// シーンへ
	/// </summary>
	public void BackToMainScene() {
		blackinMainScene.ResetToBeginning();
		blackinInitStatus.ResetToBeginning();
		// Re-enabled here after InitStatus rewound it.
		if (!messageStaticNewTuna.enabled) {
			messageStaticNewTuna.enabled = true;
		}
		shippingSceneObject.SetActive(false);
	}
}
