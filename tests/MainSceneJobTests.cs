/*
 * Drives the main scene through each player-facing job from start to finish. Each test starts a
 * scene, changes its components directly or advances frames and host time, then checks labels,
 * indicators, move modes, audio sources and saved preferences. State changes are followed by
 * Frames before the asserts read the scene. The Meal helper runs one complete feeding so a test
 * can begin from a fish that has just eaten.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 11 of shared/JOBS.md, on the start's main scene.</summary>
public class MainSceneJobTests : EngineTest
{
	/// <summary>
	/// Opens the food check, picks the first food, eats, then runs 200 frames so the eating
	/// sequence can play out. With the default evolution counter, Job05 shows that this single meal
	/// is enough to start an evolution.
	/// </summary>
	static void Meal (MainScene scene)
	{
		scene.checkDoAte.Check ();
		scene.charactorStatus.ChangeFood_001 ();
		scene.charactorStatus.DoAte ();
		Frames (200);
	}

	[Fact]
	public void Job01_BeginOrContinue ()
	{
		// A fresh start shows Chara_002 with 0円, weight 1.5, hunger and mood at 2, and the
		// shipping, book and help menus disabled.
		MainScene scene = StartMainScene ();
		Assert.Equal ("Chara_002", scene.nameLabel.text);
		Assert.Equal ("0円", scene.moneyLabel.text);
		Assert.Equal ("1.5", scene.weightLabel.text);
		Assert.Equal (2, scene.hungerIndicator.value);
		Assert.Equal (2, scene.moodIndicator.value);
		Assert.False (scene.menuShipping.GetComponent<UIButton> ().isEnabled);
		Assert.False (scene.menuBook.GetComponent<UIButton> ().isEnabled);
		Assert.False (scene.menuHelp.GetComponent<UIButton> ().isEnabled);

		// Money and an evolution are made before the restart, so each assert after it shows
		// persistence: the new type, the separator in 1,234円, the discovery flag on the type that
		// evolved away and exactly one fish under its parent.
		scene.charactorStatus.AddMoneyDisplayValue (1234);
		scene.charactorStatus.DoEvolution (true);
		Frames (1);
		MainScene again = Restart ();
		Assert.Equal ("Chara_003", again.nameLabel.text);
		Assert.Equal ("1,234円", again.moneyLabel.text);
		Assert.True (again.charactorStatus.GetTunaSetting (ConstTuna.TunaType.Chara_002).GetDiscovery ());
		Assert.Single (Children (again.charactorStatus.setTunaParentObject));
	}

	[Fact]
	public void Job02_LiveStatus ()
	{
		MainScene scene = StartMainScene ();
		// Three units go into the weight pool, but after 12 s the label has moved only one unit,
		// from 1.5 to 2.5, so the pool drains into the weight over time.
		scene.charactorStatus.AddWeightInclinePoolValue (3f);
		Host.Frame (12f);
		Assert.Equal ("2.5", scene.weightLabel.text);

		// An hour later hunger has fallen from 2 to 1, mood from 2 to 0, and the rest of the pool
		// has landed: 1.5 + 3 = 4.5.
		Host.Frame (3600f);
		Frames (1);
		Assert.Equal (1, scene.hungerIndicator.value);
		Assert.Equal (0, scene.moodIndicator.value);
		Assert.Equal ("4.5", scene.weightLabel.text);
	}

	[Fact]
	public void Job03_SaveAndComeBack ()
	{
		MainScene scene = StartMainScene ();
		// Fifty frames give the scene time to write the prefs file and the hunger and saved-time
		// keys that the restart below reads back.
		Frames (50);
		Assert.True (System.IO.File.Exists (prefsPath));
		Assert.True (PlayerPrefs.HasKey ("hungerValue"));
		Assert.True (PlayerPrefs.HasKey ("SavedDateTime"));

		// Away for an hour: hunger falls one rank (0.3 to 0.1), mood to nothing.
		Host.Quit ();
		// The saved time is moved an hour back while the host is quit, so the next start replays
		// one hour of absence.
		PlayerPrefs.SetString ("SavedDateTime", DateTime.Now.AddHours (-1).ToString ());
		PlayerPrefs.Save ();
		Host.Reset ();
		MainScene again = StartMainScene ();
		Assert.Equal (1, again.hungerIndicator.value);
		Assert.Equal (0, again.moodIndicator.value);

		// A pause of an hour is replayed on return.
		again.charactorStatus.SetHungerDisplayValue (5);
		// The pause stamp is set between the two Pause calls; two frames after resuming, hunger
		// shows 4, one rank below the 5 set just before.
		Host.Pause (true);
		again.timeManager.onPausedDateTime = DateTime.Now.AddHours (-1).ToString ();
		Host.Pause (false);
		Frames (2);
		Assert.Equal (4, again.hungerIndicator.value);
	}

	[Fact]
	public void Job04_Feed ()
	{
		MainScene scene = StartMainScene ();
		// Leaving five meals until evolution keeps this meal from starting one, unlike in Job05.
		scene.charactorStatus.SetParamLeftUntilTheEvolutionValue (5);
		scene.checkDoAte.Check ();
		Frames (1);
		// At 0 money only the first food button is clickable; the second food needs money, as
		// RuleTests shows.
		Assert.True (scene.foodMenu.activeSelf);
		Assert.True (GameObject.Find ("FoodButton_001").collider.enabled);
		Assert.False (GameObject.Find ("FoodButton_002").collider.enabled);

		scene.charactorStatus.ChangeFood_001 ();
		scene.charactorStatus.DoAte ();
		Frames (1);
		// One frame after eating the fish is in Ate mode and the food menu is closed.
		Assert.Equal (TunaMoveManager.mode.Ate, scene.tunaMoveManager.modeType);
		Assert.False (scene.foodMenu.activeSelf);
		// After 200 frames the fish is Free again, hunger is full at 5, weight has risen above 1.9
		// from 1.5, money is still 0 because the first food costs nothing, and the food object is
		// gone.
		Frames (200);
		Assert.Equal (TunaMoveManager.mode.Free, scene.tunaMoveManager.modeType);
		Assert.Equal (5, scene.hungerIndicator.value);
		Assert.True (scene.charactorStatus.GetWeightValue () > 1.9f);
		Assert.Equal ("0円", scene.moneyLabel.text);
		Assert.Empty (Children (scene.charactorStatus.setFoodParentObject));

		// A second check while full is refused and shows the full-stomach message.
		scene.checkDoAte.Check ();
		Assert.Equal ("満腹でもう食えないっす", scene.messageLabel.text);
	}

	[Fact]
	public void Job05_Evolve ()
	{
		MainScene scene = StartMainScene ();
		// Without a changed counter, the meal starts an evolution: the fish stays in Ate mode, the
		// evolution root shows and the main music stops.
		Meal (scene);
		Assert.Equal (TunaMoveManager.mode.Ate, scene.tunaMoveManager.modeType);
		Assert.True (scene.foodAnimationManager.shinkaRoot.activeSelf);
		Assert.False (scene.bgm.firstAudio.GetComponent<AudioSource> ().isPlaying);

		// The evolution steps are called directly in their animation order. Afterwards the fish is
		// Chara_003, the rare sound plays and the holder sits at (0, 0, 2).
		scene.foodAnimationManager.ShinkaChangeTuna ();
		scene.foodAnimationManager.ShinkaTunaTeleport ();
		scene.foodAnimationManager.ShinkaJingleSE ();
		Frames (1);
		Assert.Equal ("Chara_003", scene.nameLabel.text);
		Assert.True (scene.foodAnimationManager.shinkaRareSE1.isPlaying);
		Assert.Equal (new Vector3 (0f, 0f, 2f), scene.tunaDelayTransition.transform.position);

		// ShinkaEnd returns the fish to Free, hides the evolution root and restarts the main
		// music.
		scene.foodAnimationManager.ShinkaEnd ();
		Frames (1);
		Assert.Equal (TunaMoveManager.mode.Free, scene.tunaMoveManager.modeType);
		Assert.False (scene.foodAnimationManager.shinkaRoot.activeSelf);
		Assert.True (scene.bgm.firstAudio.GetComponent<AudioSource> ().isPlaying);

		// A second forced evolution from Chara_003 gives Chara_007, and only then does the
		// shipping menu become enabled.
		Assert.False (scene.menuShipping.GetComponent<UIButton> ().isEnabled);
		scene.charactorStatus.DoEvolution (true);
		Frames (1);
		Assert.Equal ("Chara_007", scene.nameLabel.text);
		Assert.True (scene.menuShipping.GetComponent<UIButton> ().isEnabled);
	}

	[Fact]
	public void Job06_LoveAndPetting ()
	{
		MainScene scene = StartMainScene ();
		TunaMoveManager move = scene.tunaMoveManager;
		// SetLove enters Love mode with the start trigger on. SetLoveSecond then points the
		// holder's target at TargetLove.
		move.SetLove ();
		Assert.Equal (TunaMoveManager.mode.Love, move.modeType);
		Assert.True (move.LoveTriggerStart.enabled);
		move.SetLoveSecond ();
		Assert.Equal (move.TargetLove, scene.tunaDelayTransition.TargetPosition);

		// With the agonize trigger active, eleven Agonize calls swap it back for the love trigger.
		move.tunaTapTriggerDoLove.SetActive (false);
		move.tunaTapTriggerDoAgonize.SetActive (true);
		for (int i = 0; i < 11; i++) {
			move.Agonize ();
		}
		Assert.True (move.tunaTapTriggerDoLove.activeSelf);
		Assert.False (move.tunaTapTriggerDoAgonize.activeSelf);

		move.SetLoving ();
		Frames (1);
		// One press and drag on TunaAhe spawns exactly one particle under the ahe parent.
		GameObject ahe = GameObject.Find ("TunaAhe");
		Host.Press (ahe, new Vector2 (100f, 100f));
		Host.Drag (ahe, new Vector2 (200f, 100f));
		Assert.Single (Children (move.ahe.aheParticleParent));

		// EndLoving clears the particles, drops hunger from 2 to 1 and returns the fish to Free.
		move.EndLoving ();
		Frames (2);
		Assert.Empty (Children (move.ahe.aheParticleParent));
		Assert.Equal (1, scene.hungerIndicator.value);
		Assert.Equal (TunaMoveManager.mode.Free, move.modeType);

		// From the starting mood of 2, one fondle leaves rarity at 7 and mood full at 5. RuleTests
		// shows that a mood of 0 gives 11.
		scene.charactorStatus.DoFondle ();
		Frames (2);
		Assert.Equal (7, scene.charactorStatus.GetRareValue ());
		Assert.Equal (5, scene.moodIndicator.value);
	}

	[Fact]
	public void Job07_TurningAnimation ()
	{
		MainScene scene = StartMainScene ();
		// Twelve frames let the fish settle facing straight, with no left flag set.
		Frames (12);
		Animator animator = scene.tunaAnimationManager.GetAnimator ();
		Assert.False (animator.GetBool ("left"));

		// Rotating the holder 30° sets left but not right, and the animator runs at speed 10.
		scene.tunaDelayTransition.ControllRotate.transform.localRotation = Quaternion.Euler (0f, 30f, 0f);
		Frames (1);
		Assert.True (animator.GetBool ("left"));
		Assert.False (animator.GetBool ("right"));
		Assert.Equal (10f, animator.speed);

		// The fish's own 270 under its holder: 89 and 91 turn it from 359 to 1.
		scene.tunaDelayTransition.ControllRotate.transform.localRotation = Quaternion.Euler (0f, 89f, 0f);
		// Twelve frames at 89° let the turn settle before the two-degree step across the wrap.
		Frames (12);
		scene.tunaDelayTransition.ControllRotate.transform.localRotation = Quaternion.Euler (0f, 91f, 0f);
		Frames (1);
		Assert.False (animator.GetBool ("left") || animator.GetBool ("right"));

		// TurnAte and TurnLove each set their own animator flag.
		scene.tunaAnimationManager.TurnAte ();
		scene.tunaAnimationManager.TurnLove ();
		Assert.True (animator.GetBool ("ate"));
		Assert.True (animator.GetBool ("love"));
	}

	[Fact]
	public void Job08_Ship ()
	{
		MainScene scene = StartMainScene ();
		Shipping shipping = scene.shipping;
		// A 10 kg Chara_002 is shipped. Ten frames after the start the main music has stopped.
		scene.charactorStatus.SetWeightDisplayValue (10f);
		shipping.DoShippingStart ();
		Frames (10);
		Assert.False (scene.bgm.firstAudio.GetComponent<AudioSource> ().isPlaying);

		shipping.DoShipping ();
		// Money starts at 0, so the money after shipping is the price. The range of 80 to 120
		// allows for a spread. The same price becomes Chara_002's best and appears in resultPrice
		// in the money format.
		long price = (long)scene.charactorStatus.GetMoneyValue ();
		Assert.InRange (price, 80, 120);
		Assert.Equal (price, scene.charactorStatus.GetTunaSetting (ConstTuna.TunaType.Chara_002).GetMaximumSelloutPrice ());
		Assert.Equal (scene.charactorStatus.GetMoneyDisplayValue (price), shipping.resultPrice.text);
		// A Chara_002 ships on the normal stage to the first rare music, and the result shows the
		// weight to one decimal, as 10.0kg.
		shipping.PlayShipping ();
		Assert.True (shipping.shippingSceneObjectNormal.activeSelf);
		Assert.True (shipping.bgmShippingRare1.GetComponent<AudioSource> ().isPlaying);
		shipping.ShowResult ();
		Assert.True (shipping.ResultWindow.activeSelf);
		Assert.Equal ("10.0kg", shipping.resultWeight.text);

		// Going back to the main scene shows one interstitial ad, so the shown count rises by
		// exactly one.
		int shown = AdLantis.AdSdk.AdlantisInterstitialNative.Instance.shownCount;
		shipping.BackToMainStart ();
		Assert.Equal (shown + 1, AdLantis.AdSdk.AdlantisInterstitialNative.Instance.shownCount);
		// InitStatus raises playCount to 2, hides the new-fish message and restarts the main
		// music.
		shipping.InitStatus ();
		Assert.Equal (2, scene.charactorStatus.playCount);
		Assert.False (shipping.messageStaticNewTuna.gameObject.activeSelf);
		Assert.True (shipping.bgmMain.GetComponent<AudioSource> ().isPlaying);
		// Going back hides the stage, empties its fish box, restarts as Chara_002 and enables the
		// book menu.
		shipping.BackToMainScene ();
		Frames (2);
		Assert.False (shipping.shippingSceneObjectNormal.activeSelf);
		Assert.Empty (Children (shipping.shippingSceneObjectNormalTunaBox));
		Assert.Equal ("Chara_002", scene.nameLabel.text);
		Assert.True (scene.menuBook.GetComponent<UIButton> ().isEnabled);

		// A Chara_007 with +200 rarity at 100,000 kg sells for 4 to 6 billion. The money is read
		// as long because that is above the int range.
		scene.charactorStatus.tunaType = ConstTuna.TunaType.Chara_007;
		scene.charactorStatus.AddRareValue (200);
		scene.charactorStatus.SetWeightDisplayValue (100000f);
		long money = (long)scene.charactorStatus.GetMoneyValue ();
		shipping.DoShipping ();
		Assert.InRange ((long)scene.charactorStatus.GetMoneyValue () - money, 4000000000, 6000000000);
	}

	[Fact]
	public void Job09_FishBook ()
	{
		MainScene scene = StartMainScene ();
		TunaSetting record = scene.charactorStatus.GetTunaSetting (ConstTuna.TunaType.Chara_002);
		// Chara_002's record gets a weight of 2.5 and a price of 1234 before the book opens, so
		// the detail below can show them.
		record.UpdateWeight (2.5f);
		record.UpdateSelloutPrice (1234);
		GameObject.Find ("BookToggle").GetComponent<SimpleToggle> ().active ();
		Frames (2);

		// The discovered Chara_002 shows its name and has a clickable background. The undiscovered
		// Chara_005 shows the placeholder and its collider is off.
		GameObject known = GameObject.Find ("Chara_002");
		GameObject unknown = GameObject.Find ("Chara_005");
		Assert.Equal ("Chara_002", known.transform.FindChild ("name").GetComponent<UILabel> ().text);
		Assert.True (known.transform.FindChild ("Background").collider.enabled);
		Assert.Equal ("？？？？？", unknown.transform.FindChild ("name").GetComponent<UILabel> ().text);
		Assert.False (unknown.transform.FindChild ("Background").collider.enabled);

		// The detail panel shows the description, 2.5kg, 1,234円 with its separator, rarity 1 and a
		// single fish model.
		known.GetComponent<TunaBookList> ().ShowDetail ();
		Frames (2);
		TunaBookDetail detail = scene.tunaBookDetail;
		Assert.True (detail.gameObject.activeInHierarchy);
		Assert.Equal ("The Chara_002 fish.", detail.description.text);
		Assert.Equal ("2.5kg", detail.weightValue.text);
		Assert.Equal ("1,234円", detail.moneyValue.text);
		Assert.Equal (1, detail.rareValue.value);
		Assert.Single (Children (detail.tunaParent));
	}

	[Fact]
	public void Job10_CoinMachine ()
	{
		MainScene scene = StartMainScene ();
		TabeneCoin coins = scene.tabeneCoin;
		Frames (1);
		// The coin ground's collider is off until a coin is in play.
		Assert.False (coins.ground.enabled);
		// Two AddCoin calls leave a count of 1 and one coin in the vent, which stays hidden until
		// DelayAddCoin runs.
		coins.AddCoin ();
		coins.AddCoin ();
		Assert.Equal (1, coins.count);
		GameObject coin = Children (coins.vent) [0];
		Assert.False (coin.activeSelf);

		// DelayAddCoin shows the coin with an upward speed of at least 2, and the ground turns on
		// by the next frame.
		coins.DelayAddCoin ();
		Assert.True (coin.activeSelf);
		Assert.True (coin.rigidbody.velocity.y >= 2f);
		Frames (1);
		Assert.True (coins.ground.enabled);

		// Money starts at 0, so after GetCoin the money equals the coin's value. The vent is empty
		// and the ground is off again.
		int money = coin.GetComponent<TabeneCoinSetting> ().money;
		coins.GetCoin ();
		Frames (1);
		Assert.Equal (money, (int)scene.charactorStatus.GetMoneyValue ());
		Assert.Empty (Children (coins.vent));
		Assert.False (coins.ground.enabled);
	}

	[Fact]
	public void Job11_Music ()
	{
		MainScene scene = StartMainScene ();
		AudioSource main = scene.bgm.firstAudio.GetComponent<AudioSource> ();
		Assert.True (main.isPlaying);
		// A 2-second fadeout still plays at about 0.6 volume after two frames. Four frames later
		// it is silent and stopped.
		scene.bgm.SetFadeoutSound (2f);
		Frames (2);
		Assert.True (main.isPlaying);
		Assert.InRange (main.volume, 0.59f, 0.61f);
		Frames (4);
		Assert.Equal (0f, main.volume);
		Assert.False (main.isPlaying);

		// To switch tracks, stop, set the new source, then play. The new source plays at full
		// volume 1 and the main track stays stopped.
		AudioSource other = scene.shipping.bgmShippingRare2.GetComponent<AudioSource> ();
		scene.bgm.StopSound ();
		scene.bgm.SetAudio (other.gameObject);
		scene.bgm.PlaySound ();
		Assert.True (other.isPlaying);
		Assert.Equal (1f, other.volume);
		Assert.False (main.isPlaying);
	}
}
