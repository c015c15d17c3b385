/*
 * Declares the character and food type enums and their prefab arrays, and maps ids and food types
 * to enum members or FoodSetting components.
 */
using UnityEngine;

public class ConstTuna : MonoBehaviour
{
	public enum TunaType
	{
		Chara_NULL = - 1,
		Chara_001 = 000,
		Chara_002 = 001,
		Chara_003 = 002,
		Chara_004 = 003,
		Chara_005 = 004,
		Chara_006 = 005,
		Chara_007 = 006,
		Chara_008 = 007,
		Chara_009 = 008,
		Chara_010 = 009,
		Chara_011 = 010,
		Chara_012 = 011,
		Chara_013 = 012,
		Chara_014 = 013,
		Chara_015 = 014,
		Chara_016 = 015,
		/// <summary>
		/// Names jump from 016 to 020 here while the values stay consecutive, so from this point an
		/// id is no longer the name number minus one.
		/// </summary>
		Chara_020 = 016,
		Chara_021 = 017
	}
	
	public GameObject[] TunaPrefab;
	
	/// <summary>
	/// Linear search over the declared values; an id with no member, such as 18 or -5, gives
	/// Chara_NULL.
	/// </summary>
	public TunaType GetTunaTypeById (int id)
	{
	
		foreach (TunaType t in System.Enum.GetValues(typeof(TunaType))) {
			if (id == (int)t) {
				return t;
			}
		}
		
		return TunaType.Chara_NULL;
	
	}
	
	
	public int GetTunaLength ()
	{
		// Starts at -2 and adds one per declared value, so the 19 values above, Chara_NULL
		// included, give 17.
		int length = -2;
		
		foreach (TunaType t in System.Enum.GetValues(typeof(TunaType))) {
			length++;		
		}
		
		return length;
	}
	
	
	public enum FoodType
	{
		Food_NULL = -1,
		Food_001 = 000,
		Food_002 = 001,
		Food_003 = 002,
		Food_004 = 003,
		Food_005 = 004
	}
	
	public GameObject[] foodPrefab;
	
	public FoodSetting GetFoodSetting (FoodType food)
	{
	
		// Returns the first prefab whose FoodSetting has the requested type; prefabs without a
		// FoodSetting are skipped, and no match gives null.
		foreach (GameObject obj in foodPrefab) {
			FoodSetting fs = obj.GetComponent<FoodSetting> ();
			
			if (fs == null) {
				continue;
			}
			
			if (fs.type == food) {
				return fs;
			}
		}
	
		return null;
	
	}

}
