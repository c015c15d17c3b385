/*
 * Checks the rules the main-scene jobs rest on, one at a time: replay of an absence, the evolution
 * table, money limits, feeding refusals, petting gains, per-fish records, time arithmetic,
 * shipping prices by fish, the secret swipe and small interface helpers, plus an ad that cannot be
 * fetched. Some tests run the whole scene. Others build a lone component with Make, set its fields
 * by hand and load it with Host.Load.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : EngineTest
{
	/// <summary>Quits, then starts again with the absence between the two times replayed.</summary>
	static MainScene ComeBack (DateTime saved, DateTime started)
	{
		// The two times are written after Load but before the first frame, so the first update
		// sees the chosen absence rather than the real clock.
		Host.Quit ();
		Host.Reset ();
		MainScene scene = new MainScene ();
		scene.Load ();
		scene.timeManager.savedDateTime = saved.ToString ();
		scene.timeManager.startedDateTime = started.ToString ();
		Host.Frame (0f);
		return scene;
	}

	[Fact]
	public void ReplayAcrossTheNightHoursKeepsTheWeight ()
	{
		MainScene scene = StartMainScene ();
		scene.charactorStatus.SetHungerDisplayValue (0);
		// A ten-hour absence from 22:00 to 08:00, with hunger at 0, leaves the weight at its
		// starting 1.5, to three places.
		DateTime night = DateTime.Today.AddDays (-1).AddHours (22);
		MainScene again = ComeBack (night, night.AddHours (10));
		Assert.Equal (1.5f, again.charactorStatus.GetWeightValue (), 3);
	}

	[Fact]
	public void ReplayedHungerFallMatchesTheAbsence ()
	{
		MainScene scene = StartMainScene ();
		scene.charactorStatus.SetHungerDisplayValue (5);
		DateTime noon = DateTime.Today.AddHours (12);
		ComeBack (noon, noon.AddSeconds (150));
		// Quitting writes the prefs. A display of 5 is stored as 1.0, so after 150 s the saved
		// hunger is 1 − 0.2 × 150 / 3600 ≈ 0.9917, checked to four places.
		Host.Quit ();
		// One rank (0.2) falls each 3600 s on a first play.
		Assert.Equal (1f - 0.2f * 150f / 3600f, PlayerPrefs.GetFloat ("hungerValue"), 4);
	}

	[Fact]
	public void DebugMenuEatButtonPutsTheFishIntoAteMode ()
	{
		// The debug menu is built disabled, wired to the scene's move manager and added to the
		// roots before Load. Its eat button then sets Ate mode and aims the holder at
		// targetAteStart.
		MainScene scene = new MainScene ();
		DebugMenuAction debug = Make ("DebugMenu", null).AddComponent<DebugMenuAction> ();
		debug.enabled = false;
		debug.tunaMoveManager = scene.tunaMoveManager;
		scene.roots.Add (debug.gameObject);
		scene.Load ();
		Frames (2);
		debug.ChangeTunaMoveAte ();
		Assert.Equal (TunaMoveManager.mode.Ate, scene.tunaMoveManager.modeType);
		Assert.Equal (scene.tunaMoveManager.targetAteStart, scene.tunaDelayTransition.TargetPosition);
	}

	[Fact]
	public void EvolutionTableByLineageAndRarityRank ()
	{
		MainScene scene = StartMainScene ();
		CharactorStatus status = scene.charactorStatus;
		// Each row gives a lineage, a rarity and the type that an evolution from Chara_003 must
		// give. For example, lineage 1 gives Chara_004 at 191 but Chara_001 at 146, and lineage 2
		// at 0 stays Chara_003.
		object[][] table = {
			new object[] { 1, 191, ConstTuna.TunaType.Chara_004 },
			new object[] { 1, 146, ConstTuna.TunaType.Chara_001 },
			new object[] { 3, 101, ConstTuna.TunaType.Chara_010 },
			new object[] { 3, 51, ConstTuna.TunaType.Chara_011 },
			new object[] { 5, 50, ConstTuna.TunaType.Chara_014 },
			new object[] { 5, 190, ConstTuna.TunaType.Chara_020 },
			new object[] { 2, 0, ConstTuna.TunaType.Chara_003 },
		};
		foreach (object[] row in table) {
			status.ChangeTuna (ConstTuna.TunaType.Chara_003);
			status.SetStemmaValue ((int)row [0]);
			// The test relies on the −1000 pulling rarity down to its floor, so that the next add
			// sets the row's value.
			status.AddRareValue (-1000);
			status.AddRareValue ((int)row [1]);
			status.DoEvolution (true);
			Assert.Equal ((ConstTuna.TunaType)row [2], status.tunaType);
		}
		status.AddRareValue (-1000);
		status.AddRareValue (145);
		// A rarity of 145 shows as rank 3.
		Assert.Equal (3, status.GetRareDisplayValue ());
	}

	[Fact]
	public void MoneyStaysBetweenZeroAndItsCeilingAndShowsWithSeparators ()
	{
		MainScene scene = StartMainScene ();
		CharactorStatus status = scene.charactorStatus;
		// Adding −5 to 0 money leaves 0. Setting 99,999,999,999 and adding 1 shows the ceiling of
		// 9,999,999,999円. The overload with a number formats any amount the same way.
		status.AddMoneyDisplayValue (-5);
		Assert.Equal (0f, status.GetMoneyValue ());
		status.SetMoneyDisplayValue (99999999999);
		status.AddMoneyDisplayValue (1);
		Assert.Equal ("9,999,999,999円", status.GetMoneyDisplayValue ());
		Assert.Equal ("1,234,567円", status.GetMoneyDisplayValue (1234567));
	}

	[Fact]
	public void FeedingIsRefusedWhenFullAtEvo3OrWithoutTheMoney ()
	{
		MainScene scene = StartMainScene ();
		CharactorStatus status = scene.charactorStatus;
		// Food_001 is allowed at 0 money. Food_002 is refused until 100 money is added.
		Assert.True (status.CheckDoAte (ConstTuna.FoodType.Food_001));
		Assert.False (status.CheckDoAte (ConstTuna.FoodType.Food_002));
		status.AddMoneyDisplayValue (100);
		Assert.True (status.CheckDoAte (ConstTuna.FoodType.Food_002));

		// At full hunger the check refuses, and DoAte called anyway leaves the fish Free, so DoAte
		// applies the same refusal.
		status.SetHungerDisplayValue (5);
		Frames (1);
		Assert.False (status.CheckDoAte (ConstTuna.FoodType.Food_001));
		status.DoAte (ConstTuna.FoodType.Food_001);
		Assert.Equal (TunaMoveManager.mode.Free, scene.tunaMoveManager.modeType);

		// Even at hunger 1, Chara_007 (the fish reached by two evolutions in Job05) is refused.
		// Check shows the shipping prompt and unchecks the toggle.
		status.SetHungerDisplayValue (1);
		status.ChangeTuna (ConstTuna.TunaType.Chara_007);
		Frames (1);
		Assert.False (status.CheckDoAte (ConstTuna.FoodType.Food_001));
		scene.checkDoAte.Check ();
		Assert.Equal ("さっさと出荷しよう", scene.messageLabel.text);
		Assert.False (scene.checkDoAte.simpleToggle.isChecked);
	}

	[Fact]
	public void PettingRaisesRarityMoreTheGrumpierTheFish ()
	{
		MainScene scene = StartMainScene ();
		CharactorStatus status = scene.charactorStatus;
		// At mood 0 one fondle lifts rarity to 11, against 7 at mood 2 in Job06. A second fondle a
		// frame later adds nothing.
		status.SetMoodDisplayValue (0);
		Frames (1);
		status.DoFondle ();
		Assert.Equal (11, status.GetRareValue ());
		Frames (1);
		status.DoFondle ();
		Assert.Equal (11, status.GetRareValue ());
	}

	[Fact]
	public void EachFishsRecordsAreSavedAndLoaded ()
	{
		MainScene scene = StartMainScene ();
		// Chara_008's record survives a restart, including a price of 12,345,678,901, which is
		// above the int range. Chara_009 stays undiscovered because the records are kept per fish.
		TunaSetting record = scene.charactorStatus.GetTunaSetting (ConstTuna.TunaType.Chara_008);
		record.SetDiscovery (true);
		record.UpdateWeight (7.5f);
		record.UpdateSelloutPrice (12345678901);
		MainScene again = Restart ();
		TunaSetting loaded = again.charactorStatus.GetTunaSetting (ConstTuna.TunaType.Chara_008);
		Assert.True (loaded.GetDiscovery ());
		Assert.Equal (7.5f, loaded.GetMaximumWeight ());
		Assert.Equal (12345678901, loaded.GetMaximumSelloutPrice ());
		Assert.False (again.charactorStatus.GetTunaSetting (ConstTuna.TunaType.Chara_009).GetDiscovery ());
	}

	[Fact]
	public void TimeManagerDifferencesAndRollingDateParts ()
	{
		TimeManager time = Make ("TimeManager", null).AddComponent<TimeManager> ();
		time.saveOnApplicationQuit = true;
		Host.Load (time.gameObject);
		DateTime saved = new DateTime (2026, 12, 31, 23, 59, 50);
		// The later time comes first, so a five-minute gap gives 300 seconds.
		Assert.Equal (300, time.GetDatetimeDiff (saved.AddMinutes (5).ToString (), saved.ToString ()));
		time.savedDateTime = saved.ToString ();
		// The saved time is ten seconds before a year ends. Each getter adds its seconds before
		// taking the part, so 20 s rolls over to hour 0, day 1 and the next year, and 10 s lands
		// on second 0.
		Assert.Equal (0, time.GetSavedDateTimeHour (20));
		Assert.Equal (1, time.GetSavedDateTimeDay (20));
		Assert.Equal (2027, time.GetSavedDateTimeYear (20));
		Assert.Equal (0, time.GetSavedDateTimeSecond (10));

		// Setting savedDateTime by hand does not make isLoadSavedDateTime report true.
		Assert.False (time.isLoadSavedDateTime ());
		Host.Quit ();
		Assert.False (PlayerPrefs.HasKey (string.Empty));
	}

	[Fact]
	public void ShippingPricesAndStagesByFish ()
	{
		MainScene scene = StartMainScene ();
		CharactorStatus status = scene.charactorStatus;
		Shipping shipping = scene.shipping;
		// At 10 kg a Chara_003 sells for 400 to 600, against 80 to 120 for Chara_002 in Job08.
		status.SetWeightDisplayValue (10f);
		status.ChangeTuna (ConstTuna.TunaType.Chara_003);
		shipping.DoShipping ();
		Assert.InRange ((long)status.GetMoneyValue (), 400, 600);

		// Chara_021 plays on the ultimate stage to the third rare track and puts one fish in that
		// stage's box.
		status.ChangeTuna (ConstTuna.TunaType.Chara_021);
		shipping.DoShipping ();
		shipping.PlayShipping ();
		Assert.True (shipping.shippingSceneObjectUltimate.activeSelf);
		Assert.True (shipping.bgmShippingRare3.GetComponent<AudioSource> ().isPlaying);
		Assert.Single (Children (shipping.shippingSceneObjectUltimateTunaBox));

		// Chara_004 uses the expensive stage with the second rare track, and the third rare track
		// left over from the previous shipment is no longer playing.
		status.ChangeTuna (ConstTuna.TunaType.Chara_004);
		shipping.DoShipping ();
		shipping.PlayShipping ();
		Assert.True (shipping.shippingSceneObjectExpensive.activeSelf);
		Assert.True (shipping.bgmShippingRare2.GetComponent<AudioSource> ().isPlaying);
		Assert.False (shipping.bgmShippingRare3.GetComponent<AudioSource> ().isPlaying);

		// Records keep only their best values: a lower price and a lighter weight leave the best
		// price and 10 kg unchanged.
		TunaSetting record = status.GetTunaSetting (ConstTuna.TunaType.Chara_004);
		long best = record.GetMaximumSelloutPrice ();
		record.UpdateSelloutPrice (best - 1);
		record.UpdateWeight (3f);
		Assert.Equal (best, record.GetMaximumSelloutPrice ());
		Assert.Equal (10f, record.GetMaximumWeight ());
	}

	[Fact]
	public void SecretSwipeStartsOverOnAWrongSwipeAndIgnoresAShortOne ()
	{
		StartMainScene ();
		KonamiCommand konami = Find<KonamiCommand> ("KonamiCommand");
		// Each pair is a horizontal and a vertical swipe distance. The sequence up, up, down,
		// down, left, right, left, right checks the toggle, and the short 10-unit swipe in second
		// place is ignored.
		float[][] swipes = {
			new[] { 0f, 100f }, new[] { 0f, 10f }, new[] { 0f, 100f }, new[] { 0f, -100f }, new[] { 0f, -100f },
			new[] { -100f, 0f }, new[] { 100f, 0f }, new[] { -100f, 0f }, new[] { 100f, 0f }
		};
		foreach (float[] swipe in swipes) {
			HostJobTests.Swipe (swipe [0], swipe [1]);
		}
		Assert.True (konami.simpleToggle.isChecked);

		konami.simpleToggle.passive ();
		// Turning the second swipe into a rightward one breaks the sequence, so the run starts
		// over and the toggle stays unchecked.
		swipes [1] = new[] { 100f, 0f };
		foreach (float[] swipe in swipes) {
			HostJobTests.Swipe (swipe [0], swipe [1]);
		}
		Assert.False (konami.simpleToggle.isChecked);
	}

	[Fact]
	public void PagesWrapForwardFromTheLast ()
	{
		PageSlider slider = Make ("Slider", null).AddComponent<PageSlider> ();
		slider.Pages = new GameObject[] { Make ("P1", slider.gameObject), Make ("P2", slider.gameObject) };
		slider.LeftToRight = slider.gameObject.AddComponent<TweenPosition> ();
		slider.RightToLeft = slider.gameObject.AddComponent<TweenPosition> ();
		Host.Load (slider.gameObject);
		// EndSlideAnimation follows each PageNext. With two pages, the second PageNext wraps from
		// the last page back to the first.
		slider.PageNext ();
		slider.EndSlideAnimation ();
		slider.PageNext ();
		slider.EndSlideAnimation ();
		Assert.True (slider.Pages [0].activeSelf);
		Assert.False (slider.Pages [1].activeSelf);
	}

	[Fact]
	public void ValueRangeRefusesValuesOutsideIt ()
	{
		ValueRange range = Make ("Range", null).AddComponent<ValueRange> ();
		range.min = 1;
		range.value = 1;
		// At the minimum, Decrement keeps the value at 1. Because max reads 1, both Increment
		// calls are refused too.
		range.Decrement ();
		Assert.Equal (1, range.value);
		range.Increment ();
		range.Increment ();
		Assert.Equal (1, range.max);
		Assert.Equal (1, range.value);
	}

	[Fact]
	public void BlockIndicatorClampsAndKeepsTheDefaultColourWithoutOne ()
	{
		BlockIndicator blocks = Make ("Blocks", null).AddComponent<BlockIndicator> ();
		blocks.indicators = new GameObject[] { Make ("B1", blocks.gameObject), Make ("B2", blocks.gameObject) };
		blocks.indicators [1].AddComponent<UISprite> ();
		blocks.SpriteColors = new Color[] { new Color (1f, 0f, 0f, 1f) };
		Host.Load (blocks.gameObject);
		// SetValue(9) clamps to the two indicators. Only one colour is given, so the second sprite
		// keeps the colour shown, with every channel at 255.
		blocks.SetValue (9);
		Frames (1);
		Assert.Equal (2, blocks.value);
		Assert.Equal (new Color (255f, 255f, 255f, 255f), blocks.indicators [1].GetComponent<UISprite> ().color);
		// A negative value clamps to 0 and hides the first indicator.
		blocks.SetValue (-2);
		Frames (1);
		Assert.Equal (0, blocks.value);
		Assert.False (blocks.indicators [0].activeSelf);

		// In Switching mode, a value of 2 shows only the second indicator, not the first.
		blocks.indicatorType = BlockIndicator.type.Switching;
		blocks.SetValue (2);
		Frames (1);
		Assert.False (blocks.indicators [0].activeSelf);
		Assert.True (blocks.indicators [1].activeSelf);
	}

	[Fact]
	public void AdThatFailsToFetchPrintsFailWhaleAndOpensNothing ()
	{
		// The random file name matches no ad source, so the fetch fails and prints "Fail Whale!",
		// and a click on the ad opens no URL.
		Environment.SetEnvironmentVariable ("AD_SOURCE", Guid.NewGuid () + "-%PLATFORM%.json");
		StartMainScene ();
		Assert.Contains (Host.printed, line => line.StartsWith ("Fail Whale!"));
		Host.Click (GameObject.Find ("Ad"));
		Assert.DoesNotContain (Host.printed, line => line.StartsWith ("OpenURL"));

		TunaAd board = Find<TunaAd> ("TunaAd");
		// With the URL emptied, two clicks on the board still open nothing.
		board.URL = string.Empty;
		board.clicked ();
		board.clicked ();
		Assert.DoesNotContain (Host.printed, line => line.StartsWith ("OpenURL"));
	}

	[Fact]
	public void DebugSlidersConvertBetweenValuesAndPositions ()
	{
		DebugMenuAction debug = Make ("DebugMenu", null).AddComponent<DebugMenuAction> ();
		debug.targetRotateSpeedSlider = Make ("Slider", debug.gameObject).AddComponent<UISlider> ();
		debug.targetRotateSpeedLabel = debug.targetRotateSpeedSlider.gameObject.AddComponent<UILabel> ();
		debug.targetRotateSpeedValue = debug.gameObject.AddComponent<RotateAround> ();
		debug.fogEndDistanceLabel = debug.targetRotateSpeedLabel;
		// The same slider value of 0.25 gives a rotate speedMax of −60 and a fog end of 50. The
		// fog label is the rotate label, so it ends up showing 50.00 to two places.
		UIProgressBar.current = debug.targetRotateSpeedSlider;
		UIProgressBar.current.value = 0.25f;
		debug.SliderTunaRotateSpeed ();
		Assert.Equal (-60f, debug.targetRotateSpeedValue.speedMax);
		debug.SliderFogEndDistance ();
		Assert.Equal (50f, RenderSettings.fogEndDistance);
		Assert.Equal ("50.00", debug.fogEndDistanceLabel.text);
	}

	[Fact]
	public void ParticlesModeMeasuresEachParticleWhereItIsInTheWorld ()
	{
		// The camera is 2 units from the sparks, inside the 5-unit distance, so the one particle
		// at the system's origin is hidden with alpha 0.
		GameObject cameraObject = Make ("MainCamera", null, 0f, 0f, 12f);
		cameraObject.tag = "MainCamera";
		GameObject sparks = Make ("Sparks", null, 0f, 0f, 10f);
		ParticleSystem system = sparks.AddComponent<ParticleSystem> ();
		system.maxParticles = 1;
		ToggleParticleSystemWithDistance hider = sparks.AddComponent<ToggleParticleSystemWithDistance> ();
		hider.toggleTarget = ToggleParticleSystemWithDistance.ParticleTarget.Particles;
		hider.distance = 5f;
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[1];
		particles [0].lifetime = 1f;
		particles [0].color = new Color32 (255, 255, 255, 200);
		system.SetParticles (particles, 1);
		Host.Load (cameraObject, sparks);
		Frames (1);
		system.GetParticles (particles);
		Assert.Equal (0, particles [0].color.a);

		// Moved to 15 units away, beyond the distance, the particle gets back its alpha of 200.
		cameraObject.transform.position = new Vector3 (0f, 0f, 25f);
		Frames (1);
		system.GetParticles (particles);
		Assert.Equal (200, particles [0].color.a);
	}
}
