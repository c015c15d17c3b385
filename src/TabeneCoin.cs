using UnityEngine;

public class TabeneCoin : MonoBehaviour {

	/** @brief TunaStatus管理.*/
	public CharactorStatus charactorStatus;
	/** @brief ベントコインの動く返還. */
	public Collider ground;
	/** @brief ベントコイン 形状 参考.*/
	public GameObject[] coins;
	/** @brief ベントコイン コイン排出の確率.*/
	public float[] coinWeight;
	/** @brief ベントコインからの排出物.*/
	public GameObject vent;
	/** @brief 排出口からの挙動.*/
	public GameObject ejectionPort;
	/** @brief 現在のコインの量.*/
	public int count;
	/** @brief 排出できるコインの量.*/
	public int maxCount;
	/** @brief 猫パクパク.*/
	public Animation tabeneko;
	/** @brief コイン排出のディレイ時間.*/
	public TweenTransform delayCoin;
	/** @brief 排出SE.*/
	public AudioSource addSE;
	/** @brief ベントコイン 排出範囲最小.*/
	public Vector3 bombMin;
	/** @brief ベントコイン 排出範囲最大.*/
	public Vector3 bombMax;
	/** @brief コインGameObject. */
	private GameObject coin;

	void Awake() {
	}

	void Start() {
	}

	void Update() {

		// Re-checked every frame. The ground and vent colliders are off while no coins are held
		// and on otherwise.
		if(count <= 0) {
			ground.enabled = false;
			
			if (vent.collider != null) {
				vent.collider.enabled = false;
			}
		} else {
			ground.enabled = true;

			if (vent.collider != null) {
				vent.collider.enabled = true;
			}
		}
	}
	
	public void AddCoin() {
		// Presses during the cat animation are ignored. The animation plays even when the coin
		// count is full.
		if (tabeneko.isPlaying) {
			return;
		}
		tabeneko.Play ();
		if (maxCount <= count){
			return ;
		}
		
		// コイン陳列
		coin = Instantiate(coins[GetRandomWeight()]) as GameObject;
		coin.SetActive(false);
		
		// 親子関係の情報を作成する.
		coin.transform.parent = vent.transform;
		
		// コインの初期位置角度設定
		coin.transform.localRotation = Quaternion.Euler(new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f)));
		
		coin.transform.position = ejectionPort.transform.position;
		
		// 爆発させる! 1秒後まつ.
		delayCoin.enabled = true;
		delayCoin.Play();
		
		// 排出.
		count++;
	}

	
	/// <summary>
	/// Each weight draws a uniform value in 0..weight, and the highest draw wins. With weights {1,
	/// 3}, index 0 wins with probability 1/6. If every draw is 0, or the array is empty, index 0 is
	/// returned.
	/// </summary>
	private int GetRandomWeight() {
		// weightの値から適当にweightの要素数分、乱数つくって、どれが大きいかランダムチェックしていく.
		float[] pWeight = new float[coinWeight.Length];
		for(int i = 0; i < coinWeight.Length; i++) {
			pWeight[i] = Random.Range(0.0f, coinWeight[i]);
		}
		
		float max = 0;
		int maxWeightIndex = 0;
		for(int i = 0; i < coinWeight.Length; i++) {
			if(pWeight[i] > max) {
				max = pWeight[i];
				maxWeightIndex = i;
			}
		}
		
		return maxWeightIndex;
	}
	
	public void DelayAddCoin() {
		
		// 一回押したら二度と発動しないようにする
		delayCoin.enabled = false;
		delayCoin.ResetToBeginning();
		
		// コイン排出音再生
		addSE.Play();
		
		// 先程排出したコインを表示する
		coin.SetActive(true);
		
		// 吹き飛ばす
		Vector3 BombForce = new Vector3(Random.Range(bombMin.x, bombMax.x), Random.Range(bombMin.y, bombMax.y), Random.Range(bombMin.z, bombMax.z));
		coin.rigidbody.AddForce(BombForce, ForceMode.Impulse);
		
		
	}
	
	public void GetCoin() {
		// なんもしないオブジェクトだから
		if(count <= 0) {
			return ;
		}
		
		// コインを取りに行こうとした時点でカウントを減らす
		count--;

		// ベント内のコインを1つ取得する
		foreach(Transform child in vent.transform) {
			// The coin that DelayAddCoin has yet to show is left in the vent, and the count put back.
			if(!child.gameObject.activeSelf) {
				count++;
				break;
			}
			if(child.gameObject.GetComponent<TabeneCoinSetting>() != null) {
				
				// コイン数値をステータスに加算する
				int coinPrice = child.gameObject.GetComponent<TabeneCoinSetting>().money;
				charactorStatus.AddMoneyDisplayValue(coinPrice);
			}
			Destroy(child.gameObject);
			
			break;
		}
	}
}
