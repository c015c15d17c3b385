using UnityEngine;

/// <summary>
/// Money a coin adds when GetCoin removes it from the vent.
/// </summary>
public class TabeneCoinSetting : MonoBehaviour {

	/** @brief コイン 1つの金額.*/
	public int money;
}
