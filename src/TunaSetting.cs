/*
 * Holds one tuna type's display data and the player's records for it: discovery, best weight and
 * best sale price. The Update methods keep the larger of the stored and new values, while the Set
 * methods overwrite. The price is kept as a string and parsed back to long on each read or
 * comparison. The book material is swapped onto a named child only when both the material and the
 * object name are set.
 */
using UnityEngine;

//
// 1) 新規ツナを追加する場合は、ConstTunaの値を変更
//

public class TunaSetting : MonoBehaviour {
	public Texture nameTex;
	public string name;

	[Multiline]
	public string description;

	public enum RareRank {NULL,RARE1,RARE2,RARE3,RARE4,RARE5}
	public RareRank rare;
	public enum EvoRank {NULL,EVO1,EVO2,EVO3}
	public EvoRank evo;

	private bool isDiscovery;
	
	private float maximumWeight;
	// long型の値を文字列で保存しておく
	private string maximumSelloutPrice = "0";


	// 図鑑で利用するマテリアル
	public Material forBookMaterial;
	public string forBookObjectName;

	// @return bool 
	public bool GetDiscovery() {
		return isDiscovery;
	}

	// @return float 
	public float GetMaximumWeight() {
		return maximumWeight;
	}

	// @return long 
	public long GetMaximumSelloutPrice() {
		// Parsed from the stored string on every call; the stored value starts as "0".
		return long.Parse(maximumSelloutPrice);
	}

	// @return void 
	public void UpdateWeight(float weight) {
		// Only a heavier weight replaces the stored one; an equal value leaves it unchanged.
		if(maximumWeight < weight) {
			maximumWeight = weight;
		}
	}

	// @return void 
	public void UpdateSelloutPrice(long price) {
		long defaultMaximumSelloutPrice = long.Parse(maximumSelloutPrice);
		// Example: with 500 stored, 300 is ignored and 800 is stored as "800".
		if(defaultMaximumSelloutPrice < price) {
			maximumSelloutPrice = price.ToString();
		}
	}

	// @return void 
	public void SetDiscovery(bool discovery) {
		isDiscovery = discovery;
	}

	// @return void 
	public void SetWeight(float weight) {
		maximumWeight = weight;
	}
	
	// @return void 
	public void SetSelloutPrice(long price) {
		maximumSelloutPrice = price.ToString();
	}
	
	// 図鑑用のマテリアルが設定されているか

	public bool isSetforBookMaterial() {
		if(forBookMaterial != null && forBookObjectName != string.Empty) {
			return true;
		}
		return false;
	}
	


	public GameObject ChangeBookMaterialTuna(GameObject tuna) {
		if(! isSetforBookMaterial()) {
			return tuna;
		}
		// The child is looked up under tuna by forBookObjectName, and its renderer's material is
		// replaced.
		tuna.transform.FindChild(forBookObjectName).gameObject.renderer.material = forBookMaterial;
		return tuna;
	}
}
