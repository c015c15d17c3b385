/*
 * Asks CharactorStatus whether the pet may eat. On success it opens simpleToggle; otherwise it
 * shows a fading refusal message.
 */
using UnityEngine;

public class CheckDoAte : MonoBehaviour
{
	public CharactorStatus charactorStatus;
	public UILabel messageLabel;
	public SimpleToggle simpleToggle;

	public bool doAte = false;

	public bool doAteOfHungerMax = false;
	public bool doAteOfRareRank = false;
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnEnable ()
	{
	}
	
	public void Check ()
	{
		doAteOfHungerMax = charactorStatus.CheckDoAteOfHungerMax ();
		doAteOfRareRank = charactorStatus.CheckDoAteOfRareRank ();

		doAte = (doAteOfHungerMax == true && doAteOfRareRank == true) ? true : false;

		// The EVO3 refusal takes priority over the full-stomach one. Price is not checked here.
		if (doAteOfRareRank == false) {
			SetMessage ("さっさと出荷しよう");
		} else if (doAteOfHungerMax == false) {
			SetMessage ("満腹でもう食えないっす");
		} else {
			simpleToggle.active ();
		}
	}

	void SetMessage (string message)
	{
		messageLabel.text = message;
		// Replays the label's alpha tween from its start for each message.
		TweenAlpha t = messageLabel.GetComponent<TweenAlpha> ();
		t.ResetToBeginning ();
		t.enabled = true;
	}
}
