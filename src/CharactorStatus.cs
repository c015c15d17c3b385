/*
 * Keeps the pet's state and advances it with real time: hunger, mood, weight, rarity, money,
 * lineage and evolution progress. The state is saved in PlayerPrefs. Start either seeds a fresh
 * run or loads the save, spawns the saved model and replays the time spent away. Update replays
 * any time spent paused and then advances by frame time; LateUpdate pushes values to the UI and
 * saves on a timer. Hunger and mood are stored as fractions from 0 to 1 and shown as ranks 0–5.
 * Feeding goes through CheckDoAte, DoAte and UpdateAteStatus, and evolution swaps the spawned
 * model through ChangeTuna.
 */
using UnityEngine;

public class CharactorStatus : MonoBehaviour
{
	public ConstTuna constTuna;
	public GameObject setTunaParentObject;
	public GameObject setFoodParentObject;
	public TimeManager savedTimeManager;
	public TunaAnimationManager tunaAnimationManager;
    public FoodAnimationManager foodAnimationManager;
    public ConstTuna.TunaType tunaType;
	public AutoLock menuShippingButton;
	public AutoLock menuBookButton;
	public AutoLock menuHelpButton;
	public SimpleToggle menuHelpToggle;

	/// <summary>
	/// The spawned model under setTunaParentObject. GetTunaSetting() reads it, so most per-frame
	/// logic does nothing until ChangeTuna has set it.
	/// </summary>
	GameObject tunaObject;
	ConstTuna.FoodType foodType = ConstTuna.FoodType.Food_NULL;

	int hungerMaxRank = 5;
    /// <summary>
    /// Seconds per hunger rank. The bar has 5 ranks, so 3600 empties a full bar in 5 hours of
    /// elapsed time; SetDefaultParams shortens this for early play counts.
    /// </summary>
    int hungerDeclinePerSecond = (60 * 60 * 1); // 5段階で5回に1段階の割合
    int paramBaitCount = 0;
    int paramLeftUntilTheEvolution = 0;
    float hungerValue = 0;
    float hungerDisplay = 0;

    int moodMaxRank = 5;
    /// <summary>
    /// 1800 seconds per mood rank, so a full mood bar empties in two and a half hours.
    /// </summary>
    int moodDeclinePerSecond = (60 * 60 / 2); // 5段階で10回に1段階の割合
    float moodValue = 0;
    float moodDisplay = 0;
	
	int weightMaxRank = 1;
	/// <summary>
	/// Seconds per unit of weight lost while starving. Weight has a single rank, so this is one
	/// unit per hour.
	/// </summary>
	int weightDeclinePerSecond = (60 * 60 * 1); // 1段階で1回に1段階の割合
	/// <summary>
	/// Moves weight from weightInclinePool into weightValue at one unit per 12 seconds.
	/// </summary>
	float weightInclinePerSecond = 12; // 1段階で1回に1段階の割合
	float weightValue = 0;
	/// <summary>
	/// Weight earned from food but not yet added; UpdateParameters drains it gradually.
	/// </summary>
	float weightInclinePool = 0;

	/// <summary>
	/// Held as a long and saved as a string, since PlayerPrefs has no 64-bit integer. Clamped to
	/// 0..9999999999 by the Add and Set methods.
	/// </summary>
	long moneyValue = 0;

	int rareMaxRank = 5;
	/// <summary>
	/// Raw rarity points. GetRareDisplayValue maps them to ranks 1–5, and DoFondle raises them.
	/// </summary>
	int rareValue = 0;
	int rareDisplay = 0;

	/// <summary>
	/// Lineage, picked in Init as 1, 3 or 5; the evolution from Chara_003 branches on it.
	/// </summary>
	int stemmaValue = 1;

	/// <summary>
	/// Counts started runs, capped at 1000. A value of 1 or less means the first play, and
	/// SetDefaultParams picks the hunger rate from it.
	/// </summary>
	public int playCount = 0;
	/// <summary>
	/// Set to 1 once the help toggle has been shown on the second play, and saved so that it opens
	/// only once.
	/// </summary>
	public int forceHelpOfSecondPlay = 0;

    /// <summary>
    /// Wall-clock hours, 22:00 through 07:59, during which starving causes no weight loss; hunger
    /// and mood still fall.
    /// </summary>
    int[] hungerUndeclinedHours = { 22, 23, 0, 1, 2, 3, 4, 5, 6, 7 };

	public BlockIndicator hungerValueBlockIndicator;
	public BlockIndicator moodValueBlockIndicator;
	public UILabel moneyValueUILabel;
	public UILabel weightValueUILabel;
	public UILabel nameUILabel;

	public bool isDebugPrintMode = false;
	public bool forceDebugFood = false;
	public bool forceInitFirst = false;

	bool isLoaded = false;
	
	/// <summary>
	/// Seconds of frame time between autosaves in LateUpdate.
	/// </summary>
	public float setSaveDataCycle = 5.0f;
	float setSaveDataCounter = 0.0f;

	/// <summary>
	/// The last type spawned by ChangeTuna. Starting at Chara_NULL makes the first call with a real
	/// type spawn a model.
	/// </summary>
	ConstTuna.TunaType prevTunaType = ConstTuna.TunaType.Chara_NULL;
	ConstTuna.FoodType prevFoodType = ConstTuna.FoodType.Food_NULL;

	/// <summary>
	/// Selects which saved clock UpdateParametersFromDiffTime reads the hour from: the saved quit
	/// time or the pause time.
	/// </summary>
	private enum updateParametersFromDiffTimeType
	{
		Started,
		Paused
	};

	float maxDeltaTime = 0f;

	// Use this for initialization
	void Start ()
	{
		isLoaded = savedTimeManager.isLoadSavedDateTime();

		// Debug switch that wipes every saved key and treats the run as new.
		if (forceInitFirst) {
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.Save ();

			isLoaded = false;
		}

		if (isLoaded == false) {
			SetDefaultParams ();
			// InitFirst calls Init, which runs SetDefaultParams again with the incremented
			// playCount.
			InitFirst ();
		} else {
			GetSaveData ();
			// Spawns the model before replaying time, because UpdateParameters returns early while
			// no model exists.
			ChangeTuna ();

			// Runs after GetSaveData so that the hunger rate matches the loaded playCount.
			SetDefaultParams ();

			long diffTime = savedTimeManager.GetStartedQuitDiff ();
			UpdateParametersFromDiffTime (diffTime, updateParametersFromDiffTimeType.Started);
		}

		if (isFirstPlay ()) {
			menuShippingButton.DoLock ();
			menuBookButton.DoLock ();
			menuHelpButton.DoLock ();
		}
	}

	/// <summary>
	/// Shorter hunger rates for the 2nd–6th runs. On the 2nd run a rank lasts 180 seconds, so a
	/// full bar empties in 15 minutes; other counts leave the current rate unchanged.
	/// </summary>
	void SetDefaultParams () {
		switch (playCount) {
		case 2:
			hungerDeclinePerSecond = (60 * 3 * 1);
			break;
		case 3:
			hungerDeclinePerSecond = (60 * 8 * 1);
			break;
		case 4:
			hungerDeclinePerSecond = (60 * 15 * 1);
			break;
		case 5:
            hungerDeclinePerSecond = (60 * 30 * 1);
			break;
		case 6:
			hungerDeclinePerSecond = (60 * 45 * 1);
			break;
		default:
			break;
		}
	}

	void UpdateParametersFromDiffTime (long diffTime)
	{
		UpdateParametersFromDiffTime (diffTime, updateParametersFromDiffTimeType.Started);
	}

	void UpdateParametersFromDiffTime (long diffTime, updateParametersFromDiffTimeType diffType)
	{
		// The step size grows with the absence to bound the number of steps: 1 s under a minute,
		// 60 s under an hour, 120 s under 3 hours, 600 s under a day, otherwise an hour. For
		// example, 7200 s replays as 60 steps of 120 s. Zero or negative input replays nothing.
		long span = 1;

		if (diffTime < 60) {
			span = 1;
		} else if (diffTime < 60 * 60) {
			span = 60;
		} else if (diffTime < 60 * 60 * 3) {
			span = 60 * 2;
		} else if (diffTime < 60 * 60 * 24) {
			span = 60 * 10;
		} else {
			span = 60 * 60;
		}

		long cnt = 0;

		// The last step replays only what is left, so the steps add up to diffTime; for example,
		// 150 seconds in 60-second steps replays 60, 60 and 30.
		while (cnt < diffTime) {
			int hourTime = 0;

			switch (diffType) {
			case updateParametersFromDiffTimeType.Started:
				// Each step reads the wall-clock hour reached at that point of the absence, which
				// runs from the saved time, so the night hours that stop weight loss are honoured.
				hourTime = savedTimeManager.GetSavedDateTimeHour (cnt);
				break;
			case updateParametersFromDiffTimeType.Paused:
				// Pause-resume replays read the hour from the paused time instead.
				hourTime = savedTimeManager.GetPausedTimeHour (cnt);
				break;
			default:
				break;
			}

			UpdateParameters (diffTime - cnt < span ? diffTime - cnt : span, hourTime);

			cnt += span;
		}
	}

	/// <summary>
	/// Fresh save: zero money, then Init, then fixed starting values. The first pet starts at
	/// rarity 0 with lineage 1 and evolves after one feeding; the rank-4 hunger set inside Init is
	/// overwritten here with 0.3.
	/// </summary>
	public void InitFirst ()
	{
		SetMoneyDisplayValue (0);

		Init ();

		rareValue = 0;
		hungerValue = 0.3f;
		moodValue = 0.3f;
		weightValue = 1.5f;
		paramLeftUntilTheEvolution = 1;
        stemmaValue = 1;
	}

	/// <summary>
	/// Starts a new pet. It bumps playCount, rerolls the stats, resets the type to Chara_002,
	/// unlocks the menu buttons and reapplies the hunger rate.
	/// </summary>
	public void Init ()
	{
		playCount++;

		if (playCount > 1000) {
			playCount = 1000;
		}

		hungerValue = 0.5f;
		moodValue = 0.5f;
		// Rarity is rolled before GetLeftUntilTheEvolution, which reads the rarity rank to size
		// the feeding count.
		rareValue = GetRareInitialValue ();
		weightValue = Random.Range (1f, 5f);
		paramLeftUntilTheEvolution = GetLeftUntilTheEvolution ();
		paramBaitCount = 0;
		tunaType = ConstTuna.TunaType.Chara_002;
		weightInclinePool = 0;

		// Lineage odds: below 0.5 gives 1 (50%), below 0.78 gives 3 (28%), otherwise 5 (22%).
		float stemmaRandom = Random.Range (0f, 1f);
		if (stemmaRandom < 0.5f) {
			stemmaValue = 1;
		} else if (stemmaRandom < 0.5f + 0.28f) {
			stemmaValue = 3;
		} else {
			stemmaValue = 5;
		}

		menuShippingButton.DoUnlock ();
		menuBookButton.DoUnlock ();
		menuHelpButton.DoUnlock ();

		SetDefaultParams ();
	}

	/// <summary>
	/// Reads what SetSaveData wrote. Missing int and float keys come back as 0, and money defaults
	/// to "0".
	/// </summary>
	void GetSaveData ()
	{
		SetMoneyDisplayValue (long.Parse (PlayerPrefs.GetString ("moneyValue", "0")));
		tunaType = constTuna.GetTunaTypeById (PlayerPrefs.GetInt ("tunaTypeValue"));
		hungerValue = PlayerPrefs.GetFloat ("hungerValue");
		moodValue = PlayerPrefs.GetFloat ("moodValue");
		rareValue = PlayerPrefs.GetInt ("rareValue");
		weightValue = PlayerPrefs.GetFloat ("weightValue");
		paramLeftUntilTheEvolution = PlayerPrefs.GetInt ("paramLeftUntilTheEvolution");
		paramBaitCount = PlayerPrefs.GetInt ("paramBaitCount");
		weightInclinePool = PlayerPrefs.GetFloat ("weightInclinePool");
		stemmaValue = PlayerPrefs.GetInt ("stemmaValue");
		playCount = PlayerPrefs.GetInt ("playCount");
		forceHelpOfSecondPlay = PlayerPrefs.GetInt ("forceHelpOfSecondPlay", 0);

		// Per-species records are keyed by prefab name and applied only when present, so species
		// never saved keep their prefab values.
		foreach (GameObject tuna in constTuna.TunaPrefab) {
			TunaSetting tunaSetting = GetTunaSetting (tuna);
			string keyName = GetTunaDiscoveryKeyName (tuna);
			if (PlayerPrefs.HasKey (keyName))
				tunaSetting.SetDiscovery (PlayerPrefs.GetInt (keyName) == 0?false:true);

			keyName = GetTunaMaximumWeightKeyName (tuna);
			if (PlayerPrefs.HasKey (keyName))
				tunaSetting.SetWeight (PlayerPrefs.GetFloat (keyName));
			
			keyName = GetTunaMaximumSelloutPriceKeyName (tuna);
			if (PlayerPrefs.HasKey (keyName))
				tunaSetting.SetSelloutPrice (long.Parse (PlayerPrefs.GetString (keyName, "0")));
		}
	}
	
	/// <summary>
	/// Writes every field GetSaveData reads, plus per-species discovery (1 or 0), best weight and
	/// best price (as a string), then writes them all to disk with PlayerPrefs.Save.
	/// </summary>
	void SetSaveData ()
	{
		PlayerPrefs.SetString ("moneyValue", moneyValue.ToString());
		PlayerPrefs.SetInt ("tunaTypeValue", (int)tunaType);
		PlayerPrefs.SetFloat ("hungerValue", hungerValue);
		PlayerPrefs.SetFloat ("moodValue", moodValue);
		PlayerPrefs.SetInt ("rareValue", rareValue);
		PlayerPrefs.SetFloat ("weightValue", weightValue);
		PlayerPrefs.SetInt ("paramLeftUntilTheEvolution", paramLeftUntilTheEvolution);
		PlayerPrefs.SetInt ("paramBaitCount", paramBaitCount);
		PlayerPrefs.SetFloat ("weightInclinePool", weightInclinePool);
		PlayerPrefs.SetInt ("stemmaValue", stemmaValue);
		PlayerPrefs.SetInt ("playCount", playCount);
		PlayerPrefs.SetInt ("forceHelpOfSecondPlay", forceHelpOfSecondPlay);

		foreach (GameObject tuna in constTuna.TunaPrefab) {
			TunaSetting tunaSetting = GetTunaSetting (tuna);
			string keyName = GetTunaDiscoveryKeyName (tuna);
			PlayerPrefs.SetInt (keyName, tunaSetting.GetDiscovery () == true?1:0);
			
			keyName = GetTunaMaximumWeightKeyName (tuna);
			PlayerPrefs.SetFloat (keyName, tunaSetting.GetMaximumWeight ());
			
			keyName = GetTunaMaximumSelloutPriceKeyName (tuna);
			PlayerPrefs.SetString (keyName, tunaSetting.GetMaximumSelloutPrice ().ToString());
		}

		PlayerPrefs.Save ();
	}

	void OnApplicationQuit ()
	{
		SetSaveData ();
	}

	string GetTunaDiscoveryKeyName (GameObject tuna)
	{
		return "TunaDiscovery_" + tuna.name;
	}
	
	string GetTunaMaximumWeightKeyName (GameObject tuna)
	{
		return "TunaMaximumWeight_" + tuna.name;
	}
	
	string GetTunaMaximumSelloutPriceKeyName (GameObject tuna)
	{
		return "TunaMaximumSelloutPrice_" + tuna.name;
	}

	int GetLeftUntilTheEvolution ()
	{
        return GetLeftUntilTheEvolution(false);
	}

	/// <summary>
	/// Returns the number of feedings needed before the next evolution. With maximum set it returns
	/// 9999999, which puts evolution by feeding out of reach. On the first play it returns 1 and
	/// sets hunger to rank 4. Otherwise it draws from a range chosen by rarity rank; integer
	/// Random.Range excludes its upper bound.
	/// </summary>
	int GetLeftUntilTheEvolution (bool maximum)
	{
		if (maximum)
			return 9999999;

		if (isFirstPlay ()) {
			SetHungerDisplayValue (4);
			return 1;
		}

		int result = 1;

		switch (GetRareDisplayValue ()) {
		case 1:
			// レア度1は1～3回
			result = Random.Range (1, 4);
			break;
		case 2:
            // レア度2は2～5回
            result = Random.Range(2, 6);
			break;
		case 3:
			// レア度3は4～6回
			result = Random.Range (4, 7);
			break;
		case 4:
			// レア度4は8～12回
			result = Random.Range (8, 13);
			break;
		case 5:
			// レア度5は10～14回
			result = Random.Range (10, 15);
			break;
		}

		return result;
	}
	
	void Update ()
	{
		// On the first run, shipping unlocks once the pet reaches EVO3.
		if (GetTunaSetting () != null) {
			if (isFirstPlay () == true && GetTunaSetting ().evo == TunaSetting.EvoRank.EVO3) {
				menuShippingButton.DoUnlock ();
			}
		}

		// Opens help once on the second run. forceHelpOfSecondPlay is saved, so help does not
		// reopen in later sessions.
		if (isSecondPlay () == true && forceHelpOfSecondPlay == 0) {
			forceHelpOfSecondPlay = 1;
			menuHelpToggle.active ();
		}

		float elapsedTime = Time.deltaTime;

		// After a pause, the paused span is replayed before this frame's own delta is applied.
		if (savedTimeManager.isPauseResume () == true) {
			// 復帰
			long diffTime = savedTimeManager.GetPausedQuitDiff ();

			UpdateParametersFromDiffTime (diffTime, updateParametersFromDiffTimeType.Paused);

			savedTimeManager.ResetPauseResume ();
		}

		// Called every frame, but it respawns only when tunaType differs from the last spawned
		// type, so assigning tunaType is enough to swap models.
		ChangeTuna();

		if (maxDeltaTime < elapsedTime) {
			maxDeltaTime = elapsedTime;
		}

		UpdateParameters (elapsedTime);
	}

	void LateUpdate ()
	{
		hungerValueBlockIndicator.SetValue (GetHungerDisplayValue ());
		moodValueBlockIndicator.SetValue (GetMoodDisplayValue ());
		moneyValueUILabel.text = GetMoneyDisplayValue ();
		weightValueUILabel.text = GetWeightDisplayValue ();
		// Needs a spawned model, since GetTunaSetting() returns null until ChangeTuna has run.
		nameUILabel.text = GetTunaSetting ().name;

        if (isDebugPrintMode == true) {
            SendDebug.Message("Hunger", hungerValue.ToString());
            SendDebug.Message("Mood", moodValue.ToString());
        }

		// The counter resets to 0 after each save, dropping any overshoot past the cycle.
		setSaveDataCounter += Time.deltaTime;
		if (setSaveDataCounter >= setSaveDataCycle) {
			SetSaveData ();
			setSaveDataCounter = 0f;
		}
	}

	public void ChangeTuna ()
	{
		ChangeTuna (tunaType);
	}

	/// <summary>
	/// Does nothing when type matches the last spawn. Otherwise it marks the species discovered on
	/// its prefab's TunaSetting, which SetSaveData persists. It then removes children tagged
	/// "Charactor" and spawns the prefab facing 270° about Y. TunaPrefab must be ordered by the
	/// enum's integer values.
	/// </summary>
	public void ChangeTuna (ConstTuna.TunaType type)
	{
		if (prevTunaType != type) {
			tunaAnimationManager.tunaObject = null;

			GameObject instance = constTuna.TunaPrefab [(int)type];
			TunaSetting tunaSetting = GetTunaSetting (instance);
			tunaSetting.SetDiscovery (true);

			prevTunaType = type;
			tunaType = type;

			foreach (Transform tn in setTunaParentObject.transform) {
				if (tn.gameObject.CompareTag ("Charactor"))
					Destroy (tn.gameObject);
			}

			GameObject tunaObject = Instantiate (instance) as GameObject;
			// Kept inactive while it is parented and posed, so its components start only after
			// placement.
			tunaObject.SetActive (false);
			tunaObject.transform.parent = setTunaParentObject.transform;
			tunaObject.transform.localPosition = instance.transform.localPosition;
            tunaObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 270, 0));
            tunaAnimationManager.tunaObject = tunaObject;

			this.tunaObject = tunaObject;
			
			tunaObject.SetActive (true);
		}
	}

	/// <summary>
	/// Parameterless setters, one per food type. Each records the choice that DoAte and
	/// UpdateAteStatus later read, then spawns the food.
	/// </summary>
	public void ChangeFood_001 ()
	{
		foodType = ConstTuna.FoodType.Food_001;
		ChangeFood ();
	}

	public void ChangeFood_002 ()
	{
		foodType = ConstTuna.FoodType.Food_002;

		ChangeFood ();
	}

	public void ChangeFood_003 ()
	{
		foodType = ConstTuna.FoodType.Food_003;

		ChangeFood ();
	}

	public void ChangeFood_004 ()
	{
		foodType = ConstTuna.FoodType.Food_004;

		ChangeFood ();
	}

	public void ChangeFood_005 ()
	{
		foodType = ConstTuna.FoodType.Food_005;

		ChangeFood ();
	}

	public void ChangeFood ()
	{
		ChangeFood (foodType);
	}

	/// <summary>
	/// Spawns the food prefab at the origin of setFoodParentObject, turned 90° about Y. foodPrefab
	/// is indexed by the integer value of FoodType.
	/// </summary>
	public void ChangeFood (ConstTuna.FoodType type)
	{
		foodType = type;

		GameObject foodObject = Instantiate (constTuna.foodPrefab [(int)type]) as GameObject;
		foodObject.SetActive (false);
		foodObject.transform.parent = setFoodParentObject.transform;
        foodObject.transform.localRotation = Quaternion.Euler (new Vector3 (0, 90, 0));
		foodObject.transform.localPosition = Vector3.zero;
        foodObject.SetActive (true);
	}

	void UpdateParameters (float elapsedTime)
	{
		int nowHourTime = savedTimeManager.GetNowDateTimeHour ();

		UpdateParameters (elapsedTime, nowHourTime);
	}

	/// <summary>
	/// Advances every stat by elapsedTime seconds at the given hour. Zero or negative time, or a
	/// missing model, changes nothing.
	/// </summary>
	void UpdateParameters (float elapsedTime, int nowDateTimeHour)
	{
		if (elapsedTime <= 0f)
			return;

		if (GetTunaSetting () == null)
			return;
		
		// isDecline gates only weight loss. It is off during the night hours and once the pet
		// reaches EVO3.
		bool isDecline = true;
		foreach (int hour in hungerUndeclinedHours) {
			if (hour == nowDateTimeHour) {
				isDecline = false;
				break;
			}
		}
		
		if (GetTunaSetting ().evo == TunaSetting.EvoRank.EVO3)
			isDecline = false;

		// 空腹減少
		hungerValue -= GetDeclineByTime (hungerMaxRank, hungerDeclinePerSecond, elapsedTime);
		if (hungerValue <= 0f) {
			hungerValue = 0f;
		}
		if (hungerValue >= 1f) {
			hungerValue = 1f;
		}
		
		// 機嫌減少
		moodValue -= GetDeclineByTime (moodMaxRank, moodDeclinePerSecond, elapsedTime);
		if (moodValue <= 0f) {
			moodValue = 0f;
		}
		if (moodValue >= 1f) {
			moodValue = 1f;
		}
		
		// 体重増加処理
		if (weightInclinePool > 0f) {
			float weightDiff = GetDeclineByTime (weightMaxRank, weightInclinePerSecond, elapsedTime);
			weightInclinePool -= weightDiff;
			
			if (weightInclinePool <= 0f) {
				weightDiff += weightInclinePool;
				weightInclinePool = 0;
			}
			
			weightValue += weightDiff;
		}
		
		// 体重減少処理
		if (hungerValue <= 0f && isDecline == true) {
			weightValue -= GetDeclineByTime (weightMaxRank, weightDeclinePerSecond, elapsedTime);

			if (weightValue <= 1f) {
				weightValue = 1f;
			}
		}

		// Cached ranks for the getters. Changes made by the Add and Set methods show up here only
		// on the next UpdateParameters.
		hungerDisplay = GetDisplayValue (hungerValue, hungerMaxRank);
		moodDisplay = GetDisplayValue (moodValue, moodMaxRank);
		rareDisplay = GetRareDisplayValue ();
	}

	/// <summary>
	/// Fraction lost over elapsedTime when one rank of 1/max lasts declinePerSecond seconds. For
	/// example, max 5, 1800 and 900 s give 0.1, half a rank.
	/// </summary>
	float GetDeclineByTime (float max, float declinePerSecond, float elapsedTime)
	{
		return ((1f / max) / declinePerSecond) * elapsedTime;
	}
	
	float GetParValue (float max)
	{
		return 1f / max;
	}
	
	float GetDisplayValue (float value, float max)
	{
		return value * max;
	}

	int GetRareInitialValue ()
	{
		// Rarity roll: 0, 20 and 50 (25% each) fall in rank 1, 80 in rank 2, 120 in rank 3 and 150
		// in rank 4. Rank 5 is reached only through points added by AddRareValue.
		float random = Random.Range (0f, 99.999f);
		int result = 0;

		if (random < 25f) {
			// 25%
			result = 0;
		} else if (random < 50f) {
			// 25%
			result = 20;
		} else if (random < 75f) {
			// 25%
			result = 50;
		} else if (random < 90f) {
			// 15%
			result = 80;
		} else if (random < 98f) {
			// 8%
			result = 120;
		} else {
			// 2%
			result = 150;
		}

		return result;
	}

	public void DoAte_EventTrigger ()
	{
		DoAte (foodType);
	}

	public void DoAte ()
	{
		DoAte (foodType);
	}

	/// <summary>
	/// Starts the food animation when CheckDoAte passes or forceDebugFood is set. The stat changes
	/// are applied in UpdateAteStatus.
	/// </summary>
	public void DoAte (ConstTuna.FoodType food)
	{
		if (this.CheckDoAte (food) == false && forceDebugFood == false) {
			return;
		}

        foodAnimationManager.AnimationStart();
	}

	public void UpdateAteStatus ()
	{
		UpdateAteStatus (foodType);
	}

	/// <summary>
	/// Effects of one feeding. Hunger rises by 5 ranks (clamped, so the bar is full) and the bait
	/// count goes up by one. A random weight gain is queued in the pool, and the food's price is
	/// charged with money floored at 0.
	/// </summary>
	public void UpdateAteStatus (ConstTuna.FoodType food)
	{
		FoodSetting foodSetting = constTuna.GetFoodSetting (food);

		AddHungerDisplayValue (hungerMaxRank);
		paramBaitCount++;
		AddWeightInclinePoolValue (Random.Range (foodSetting.weightInclineMin, foodSetting.weightInclineMax));
		AddMoneyDisplayValue (-foodSetting.price);
	}

	public bool CheckEvolution ()
	{
		// Evolution is due once feedings reach the target set by GetLeftUntilTheEvolution.
		return (paramBaitCount >= paramLeftUntilTheEvolution) ? true : false;
	}

	public void DoEvolution ()
	{
		DoEvolution (false);
	}

	/// <summary>
	/// force skips the count check. A Chara_NULL result keeps the current type.
	/// </summary>
	public void DoEvolution (bool force)
	{
		if (CheckEvolution () == false && force == false) {
			return;
		}

		ConstTuna.TunaType t = GetEvolution (tunaType, rareDisplay);

		if (t == ConstTuna.TunaType.Chara_NULL)
			return;

		tunaType = t;
		
		ChangeTuna ();
	}

	/// <summary>
	/// Picks the next form and, as a side effect, resets the feeding counters. Chara_002 becomes
	/// Chara_003 with a fresh target. Chara_003 branches on stemma and the current rank from
	/// GetRareDisplayValue, and gets the 9999999 target. Other types return Chara_NULL.
	/// </summary>
	ConstTuna.TunaType GetEvolution (ConstTuna.TunaType type, int rare)
	{
		ConstTuna.TunaType t = ConstTuna.TunaType.Chara_NULL;

		if (type == ConstTuna.TunaType.Chara_002) {
			t = ConstTuna.TunaType.Chara_003;
			paramLeftUntilTheEvolution = GetLeftUntilTheEvolution ();
			SetParamBaitCountValue (0);
		} else if (type == ConstTuna.TunaType.Chara_003) {
			paramLeftUntilTheEvolution = GetLeftUntilTheEvolution (true);
			SetParamBaitCountValue (0);

			// A stemma other than 1, 3 or 5 leaves Chara_NULL; AddStemmaValue can produce 2 or 4.
			// The counters above are reset even in that case.
			switch (stemmaValue) {
			case 1:
				switch (GetRareDisplayValue ()) {
				case 5:
					t = ConstTuna.TunaType.Chara_004;
					break;
				case 4:
					t = ConstTuna.TunaType.Chara_001;
					break;
				case 3:
					t = ConstTuna.TunaType.Chara_005;
					break;
				case 2:
					t = ConstTuna.TunaType.Chara_006;
					break;
				case 1:
					t = ConstTuna.TunaType.Chara_007;
					break;
				default:
					break;
				}
				break;
			case 3:
				switch (GetRareDisplayValue ()) {
				case 5:
					t = ConstTuna.TunaType.Chara_008;
					break;
				case 4:
					t = ConstTuna.TunaType.Chara_009;
					break;
				case 3:
					t = ConstTuna.TunaType.Chara_010;
					break;
				case 2:
					t = ConstTuna.TunaType.Chara_011;
					break;
				case 1:
					t = ConstTuna.TunaType.Chara_012;
					break;
				default:
					break;
				}
				break;
			case 5:
				switch (GetRareDisplayValue ()) {
				case 5:
					t = ConstTuna.TunaType.Chara_021;
					break;
				case 4:
					t = ConstTuna.TunaType.Chara_020;
					break;
				case 3:
					t = ConstTuna.TunaType.Chara_016;
					break;
				case 2:
					t = ConstTuna.TunaType.Chara_015;
					break;
				case 1:
					t = ConstTuna.TunaType.Chara_014;
					break;
				default:
					break;
				}
				break;
			default:
				break;
			}
		}

		return t;
	}

	public bool CheckDoAte ()
	{
		return this.CheckDoAte (foodType);
	}

	/// <summary>
	/// Feeding needs a pet below EVO3, hunger below rank 5 and enough money for the chosen food.
	/// </summary>
	public bool CheckDoAte (ConstTuna.FoodType food)
	{
		if (CheckDoAteOfRareRank () == false) {
			return false;
		}

		if (CheckDoAteOfHungerMax () == false) {
			return false;
		}

		FoodSetting foodSetting = constTuna.GetFoodSetting (food);
		if (foodSetting.price > moneyValue) {
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Blocks feeding once the pet is EVO3; forceDebugFood bypasses the check.
	/// </summary>
	public bool CheckDoAteOfRareRank ()
	{
		if (forceDebugFood == true) {
			return true;
		}

		if (GetTunaSetting ().evo == TunaSetting.EvoRank.EVO3) {
			return false;
		}

		return true;
	}


	public bool CheckDoAteOfHungerMax ()
	{
		if (forceDebugFood == true) {
			return true;
		}

		// Because the rank is rounded up, rank 5 means the bar is above 0.8.
		if (hungerMaxRank == GetHungerDisplayValue ()) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Lower mood gives more rarity. Rank 0 adds 11 points and each rank up adds 2 fewer down to 3
	/// at rank 4; rank 5 adds nothing. Mood is then set to full.
	/// </summary>
	public void DoFondle ()
	{
		switch (GetMoodDisplayValue ()) {
		case 0:
			AddRareValue (11);
			break;
		case 1:
			AddRareValue (9);
			break;
		case 2:
			AddRareValue (7);
			break;
		case 3:
			AddRareValue (5);
			break;
		case 4:
			AddRareValue (3);
			break;
		case 5:
			AddRareValue (0);
			break;
		default:
			break;
		}

		SetMoodDisplayValue (moodMaxRank);
	}
	
	/// <summary>
	/// Rounded up, so 0.41 of the bar (2.05) shows as 3, and only an empty bar shows 0.
	/// </summary>
	public int GetHungerDisplayValue ()
	{
		return Mathf.CeilToInt (hungerDisplay);
	}
	
	public void IncrementHungerDisplayValue ()
	{
		AddHungerDisplayValue (1);
	}
	
	public void DecrementHungerDisplayValue ()
	{
		AddHungerDisplayValue (-1);
	}
	
	public void AddHungerDisplayValue (int val)
	{
		// One display rank is 1/5 of the bar; the result is clamped to 0–1.
		hungerValue += val * GetParValue (hungerMaxRank);
		if (hungerValue <= 0f) {
			hungerValue = 0f;
		}
		if (hungerValue >= 1f) {
			hungerValue = 1f;
		}
	}
	
	public void SetHungerDisplayValue (int val)
	{
		// Not clamped, unlike AddHungerDisplayValue.
		hungerValue = val * GetParValue (hungerMaxRank);
	}
	
	public int GetMoodDisplayValue ()
	{
		return Mathf.CeilToInt (moodDisplay);
	}
	
	public void IncrementMoodDisplayValue ()
	{
		AddMoodDisplayValue (1);
	}
	
	public void DecrementMoodDisplayValue ()
	{
		AddMoodDisplayValue (-1);
	}
	
	public void AddMoodDisplayValue (int val)
	{
		moodValue += val * GetParValue (moodMaxRank);
		if (moodValue <= 0f) {
			moodValue = 0f;
		}
		if (moodValue >= 1f) {
			moodValue = 1f;
		}
	}
	
	public void SetMoodDisplayValue (int val)
	{
		moodValue = val * GetParValue (moodMaxRank);
	}

	public string GetWeightDisplayValue ()
	{
		return GetWeightDisplayValue (weightValue);
	}

	public string GetWeightDisplayValue (float val)
	{
		// One decimal place, for example 3.456 shows as 3.5.
		return val.ToString ("0.0");
	}

	public float GetWeightValue ()
	{
		return weightValue;
	}
	
	/// <summary>
	/// Weight never drops below 1.
	/// </summary>
	public void AddWeightDisplayValue (float val)
	{
		weightValue += val;
		if (weightValue <= 1f) {
			weightValue = 1f;
		}
	}
	
	public void SetWeightDisplayValue (float val)
	{
		weightValue = val;
		if (weightValue <= 1f) {
			weightValue = 1f;
		}
	}
	
	public void AddWeightInclinePoolValue (float val)
	{
		weightInclinePool += val;
	}
	
	public float GetMoneyValue ()
	{
		return moneyValue;
	}

	public string GetMoneyDisplayValue ()
	{
		return GetMoneyDisplayValue (moneyValue);
	}

	/// <summary>
	/// Groups thousands and adds a yen suffix, so 1234567 becomes "1,234,567円". The group separator
	/// follows the current culture.
	/// </summary>
	public string GetMoneyDisplayValue (long val)
	{
		return string.Format ("{0:#,##0}", val) + "円";
	}
	
	public void AddMoneyDisplayValue (long val)
	{
		moneyValue += val;
		if (moneyValue <= 0) {
			moneyValue = 0;
		}
		if (moneyValue >= 9999999999) {
			moneyValue = 9999999999;
		}
	}
	
	public void SetMoneyDisplayValue (long val)
	{
		moneyValue = val;
		if (moneyValue <= 0) {
			moneyValue = 0;
		}
		if (moneyValue >= 9999999999) {
			moneyValue = 9999999999;
		}
	}

	/// <summary>
	/// Rank thresholds on raw points: 0–50 gives 1, 51–100 gives 2, 101–145 gives 3, 146–190 gives
	/// 4, and anything above 190 gives 5.
	/// </summary>
	public int GetRareDisplayValue ()
	{
		if (rareValue <= 50) {
			return 1;
		} else if (rareValue <= 100) {
			return 2;
		} else if (rareValue <= 145) {
			return 3;
		} else if (rareValue <= 190) {
			return 4;
		}

		return 5;
	}
	
	public int GetRareValue ()
	{
		return rareValue;
	}

	/// <summary>
	/// Floored at 0, with no upper bound.
	/// </summary>
	public void AddRareValue (int val)
	{
		rareValue += val;
		if (rareValue <= 0) {
			rareValue = 0;
		}
	}

	public int GetParamLeftUntilTheEvolution ()
	{
		return paramLeftUntilTheEvolution;
	}
	
	public void IncrementParamLeftUntilTheEvolution ()
	{
		AddParamLeftUntilTheEvolutionValue (1);
	}
	
	public void DecrementParamLeftUntilTheEvolution ()
	{
		AddParamLeftUntilTheEvolutionValue (-1);
	}
	
	public void AddParamLeftUntilTheEvolutionValue (int val)
	{
		paramLeftUntilTheEvolution += val;
		if (paramLeftUntilTheEvolution <= 0) {
			paramLeftUntilTheEvolution = 0;
		}
	}
	
	/// <summary>
	/// Stores the value as given, without the floor that the Add method applies.
	/// </summary>
	public void SetParamLeftUntilTheEvolutionValue (int val)
	{
		paramLeftUntilTheEvolution = val;
	}
	
	public int GetParamBaitCount ()
	{
		return paramBaitCount;
	}
	
	public void IncrementParamBaitCount ()
	{
		AddParamBaitCountValue (1);
	}
	
	public void DecrementParamBaitCount ()
	{
		AddParamBaitCountValue (-1);
	}
	
	public void AddParamBaitCountValue (int val)
	{
		paramBaitCount += val;
		if (paramBaitCount <= 0) {
			paramBaitCount = 0;
		}
	}
	
	public void SetParamBaitCountValue (int val)
	{
		paramBaitCount = val;
	}

	public int GetStemmaValue ()
	{
		return stemmaValue;
	}

	public void IncrementStemmaValue ()
	{
		AddStemmaValue (1);
	}
	
	public void DecrementStemmaValue ()
	{
		AddStemmaValue (-1);
	}
	
	/// <summary>
	/// Clamped to 1–5, so values 2 and 4 are possible even though Init picks only 1, 3 or 5.
	/// </summary>
	public void AddStemmaValue (int val)
	{
		stemmaValue += val;
		if (stemmaValue <= 1) {
			stemmaValue = 1;
		}
		if (stemmaValue >= 5) {
			stemmaValue = 5;
		}
	}
	
	public void SetStemmaValue (int val)
	{
		stemmaValue = val;
	}

	public TunaSetting GetTunaSetting ()
	{
		return GetTunaSetting (tunaObject);
	}
	
	/// <summary>
	/// Returns null when there is no object or it has no TunaSetting.
	/// </summary>
	public TunaSetting GetTunaSetting (GameObject tuna)
	{
		if (tuna != null && tuna.GetComponent<TunaSetting> () != null) {
			return tuna.GetComponent<TunaSetting> ();
		}

		return null;
	}
	
	/// <summary>
	/// Reads the component on the prefab asset, not on a spawned copy; the array index must match
	/// the enum value.
	/// </summary>
	public TunaSetting GetTunaSetting (ConstTuna.TunaType type)
	{
		GameObject tuna = constTuna.TunaPrefab [(int)type];
		return tuna.GetComponent<TunaSetting> ();
	}
	
	/// <summary>
	/// The caller owns the returned copy.
	/// </summary>
	public GameObject GetTunaPrefabInstantiate (ConstTuna.TunaType type)
	{
		return Instantiate (constTuna.TunaPrefab [(int)type]) as GameObject;
	}

	/// <summary>
	/// playCount becomes 1 on the first Init, so this holds throughout the first run.
	/// </summary>
	public bool isFirstPlay ()
	{
		return playCount <= 1 ? true : false;
	}

	public bool isSecondPlay ()
	{
		return playCount == 2 ? true : false;
	}
}
