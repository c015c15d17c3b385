using UnityEngine;

/// <summary>
/// Per-food data. Each feeding adds weight between weightInclineMin and weightInclineMax.
/// </summary>
public class FoodSetting : MonoBehaviour {

	/** @brief エサの名前.*/
	public new string name;
	/** @brief エサの種類.*/
	public ConstTuna.FoodType type;
	/** @brief エサの価格.*/
	public int price;
	/** @brief 体重増加の最小値.*/
	public float weightInclineMin;
	/** @brief 体重増加の最大値.*/
	public float weightInclineMax;
}
