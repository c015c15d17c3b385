/*
 * Shows the detail page for the tuna type held in type. Whenever type changes to a non-null value,
 * Update rebuilds the page while this GameObject is briefly deactivated. ChangeTunaDetail removes
 * previously shown models tagged Charactor and places a fresh model facing the viewer. It then
 * fills the description, rarity, best weight and best price from that type's TunaSetting.
 */
using UnityEngine;

public class TunaBookDetail : MonoBehaviour {

	public ConstTuna.TunaType type;
	private ConstTuna.TunaType prev = ConstTuna.TunaType.Chara_NULL;

	public CharactorStatus charactorStatus;
	public GameObject tunaParent;

	public UILabel description;
	public UILabel moneyValue;
	public UILabel weightValue;
	
	public BlockIndicator rareValue;

	// Update is called once per frame
	void Update () {
		// prev starts at Chara_NULL, so the first non-null type always triggers a rebuild;
		// assigning the same type again does nothing.
		if(prev != type && type != ConstTuna.TunaType.Chara_NULL) {
			gameObject.SetActive(false);
			ChangeTunaDetail();
			prev = type;
			gameObject.SetActive(true);
		}
	}

	// ツナ書き換え
	// @return void 
	public void ChangeTunaDetail() {
		foreach(Transform obj in tunaParent.transform) {
			// "Charactor"タグを持つものを削除する
			if(obj.CompareTag("Charactor")) {
				Destroy(obj.gameObject);
			}
		}

		GameObject g = charactorStatus.GetTunaPrefabInstantiate(type);
		// The model is kept inactive while it is parented, posed and given its material, and is
		// shown only at the end.
		g.SetActive(false);
		g.transform.parent = tunaParent.transform;
		g.transform.localRotation = Quaternion.Euler(new Vector3(0,180f,0));
		g.transform.localPosition = Vector3.zero;
		TunaSetting ts = charactorStatus.GetTunaSetting(type);
		// 説明文を変更する
		description.text = ts.description;
		rareValue.SetValue((int)ts.rare);
		// 専用マテリアルを利用する場合は変更する
		if(ts.isSetforBookMaterial()) {
			g = ts.ChangeBookMaterialTuna(g);
		}
		weightValue.text = charactorStatus.GetWeightDisplayValue(ts.GetMaximumWeight()) + "kg";
		moneyValue.text = charactorStatus.GetMoneyDisplayValue(ts.GetMaximumSelloutPrice());
		g.SetActive(true);
	}
}
