/*
 * Represents one entry in the tuna list. Awake reads the TunaSetting for tunaType, finds the child
 * objects by name, spawns a still model of the tuna with trails and particles turned off, and
 * applies the book material. Each frame it polls the setting's discovery flag. On the first frame,
 * and whenever the flag changes, it shows the name, model and collider for a discovered tuna, or a
 * placeholder name with the model hidden and the collider off. ShowDetail opens the detail window
 * and hands it tunaType.
 */
using UnityEngine;

public class TunaBookList : MonoBehaviour {

	// @public
	public CharactorStatus charactorStatus;
	// 選択したツナへのポインタ
	public ConstTuna.TunaType tunaType;
	
	public SimpleToggle bookDetailWindowSimpleToggle;
	public TunaBookDetail tunaBookDetail;
	
	// @object
	// 選択したツナの設定
	private TunaSetting tunaSetting;
	// @string
	private string name;
	private string description;
	// @boolean
	private bool isDiscovery;
	private bool prevDiscovery;
	private string notDiscoveryName = "？？？？？";
	
	// @object
	private UILabel nameObject;
	private GameObject setTunaParent;
	
	private BoxCollider selfBoxCollider;
	
	// 初回動作フラグ
	private bool isFirst = true;

	// アウェイク中の初期化処理
	// @return void 
	void Awake () {
		tunaSetting = charactorStatus.GetTunaSetting(tunaType); 
		name = tunaSetting.name;
		description = tunaSetting.description;
		// Expects direct children named name, Background and tunaParent under this object.
		nameObject = transform.FindChild("name").GetComponent<UILabel>();
		selfBoxCollider = transform.FindChild("Background").GetComponent<BoxCollider>();
		setTunaParent = transform.FindChild("tunaParent").gameObject;
		// ツナを生成する
		GameObject g = charactorStatus.GetTunaPrefabInstantiate(tunaType);
		g.transform.parent = setTunaParent.transform;
		g.transform.localPosition = Vector3.zero;
		g.transform.localRotation = Quaternion.Euler(new Vector3(0,180f,0));
		g.transform.localScale = Vector3.one;
		// TrailRendererとParticleSystemを止める
		foreach(Transform obj in g.transform) {
			TrailRenderer TR = obj.gameObject.GetComponent<TrailRenderer>();
			ParticleSystem PS = obj.gameObject.GetComponent<ParticleSystem>();
			if(TR != null)  {
				TR.enabled = false;
			}
			if(PS != null ){
				PS.loop = false;
				PS.maxParticles = 0;
				PS.Stop();
			}
		}
		
		if(tunaSetting.isSetforBookMaterial()) {
			g = tunaSetting.ChangeBookMaterialTuna(g);
		}
		
		// Applies the current state immediately; ChangeDiscovery applies it again on the first
		// Update, because isFirst is still true.
		Discovery(tunaSetting.GetDiscovery());
	}

	void Update () {
		ChangeDiscovery();
	}

	void ChangeDiscovery() {
		isDiscovery = tunaSetting.GetDiscovery();
		if(prevDiscovery != isDiscovery || isFirst) {
			Discovery(isDiscovery);
			prevDiscovery = isDiscovery;
			isFirst = false;
		}
	}

	// @return void 
	void Discovery(bool flag) {
		if(flag) {
			nameObject.text = name;
			setTunaParent.SetActive(true);
			selfBoxCollider.enabled = true;
		}else {
			nameObject.text = notDiscoveryName;
			setTunaParent.SetActive(false);
			selfBoxCollider.enabled = false;
		}
	}

	public void ShowDetail() {
		bookDetailWindowSimpleToggle.active();
		// Assigning type is what makes TunaBookDetail rebuild on its next Update.
		tunaBookDetail.type = tunaType;
	}
}
