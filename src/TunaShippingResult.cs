/*
 * Refreshes the rarity blocks and the weight label from charactorStatus each time this object is
 * enabled; UpdateTunaDetail can also be called to refresh on demand.
 */
using UnityEngine;

public class TunaShippingResult : MonoBehaviour {

	public CharactorStatus charactorStatus;
	
	public UILabel weightValue;
	public BlockIndicator rareValue;
	
	// Use this for initialization
	void OnEnable () {
		UpdateTunaDetail();
	}

	public void UpdateTunaDetail() {
		rareValue.SetValue(charactorStatus.GetRareDisplayValue());
		weightValue.text = charactorStatus.GetWeightDisplayValue() + "kg";
	}
	

}
