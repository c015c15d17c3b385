/*
 * Creates every object and component of the main scene in code and wires their references to each
 * other. The constructor calls Build, which makes each top-level object through Root so that it
 * lands in roots, attaches the game's components and fills their fields; Load then hands roots, in
 * creation order, to Host.Load. The order of Build's steps matters: CharactorStatus is created
 * early so the food buttons, CheckDoAte and TunaAhe can point at it, but its own references are
 * filled only once FoodAnimationManager exists, and the Build* helpers at the end use objects made
 * before them. The fish, food, coin and effect prefabs are bare GameObjects that are never added
 * to roots. The public fields expose the pieces that Program reads and drives, such as the status
 * labels, the block indicators and the move manager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's main scene in code, the way the scene would hold it, with placeholder art
/// only (blank textures, plain names). Each scripted object is named after its script. Load puts
/// it on the stand-in host; the start and the tests both run it through this class.
/// </summary>
public class MainScene
{
	/// <summary>
	/// Top-level objects in creation order; Root appends to it and Load copies it to an array for
	/// Host.Load. Objects made with Make under a parent reach the host only through their root, not
	/// through this list.
	/// </summary>
	public readonly List<GameObject> roots = new List<GameObject> ();

	/// <summary>
	/// References kept from Build so Program can read the status widgets and drive the scene; Build
	/// sets each of them once, and each points into the objects held by roots.
	/// </summary>
	public ConstTuna constTuna;
	public TimeManager timeManager;
	public CharactorStatus charactorStatus;
	public TunaMoveManager tunaMoveManager;
	public TunaAnimationManager tunaAnimationManager;
	public FoodAnimationManager foodAnimationManager;
	public DelayTransition tunaDelayTransition;
	public CheckDoAte checkDoAte;
	public Shipping shipping;
	public BGM bgm;
	public TabeneCoin tabeneCoin;
	public TunaBookDetail tunaBookDetail;
	public UILabel nameLabel;
	public UILabel moneyLabel;
	public UILabel weightLabel;
	public UILabel messageLabel;
	public BlockIndicator hungerIndicator;
	public BlockIndicator moodIndicator;
	public AutoLock menuShipping;
	public AutoLock menuBook;
	public AutoLock menuHelp;
	public GameObject foodMenu;

	public MainScene ()
	{
		// Building in the constructor makes a MainScene complete as soon as it exists, so Load can
		// follow without further setup.
		Build ();
	}

	public void Load ()
	{
		// ToArray copies the list, so a root added after this call is not part of what Host.Load
		// received.
		Host.Load (roots.ToArray ());
	}

	/// <summary>
	/// Because the position is set as localPosition after parenting, x, y and z are relative to the
	/// parent, and with a null parent they are world coordinates. For example, Make("CameraPoint",
	/// targets, 0, 3, -10) ends at world (0, 3, -10) only because Targets sits at the origin.
	/// </summary>
	static GameObject Make (string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject g = new GameObject (name);
		if (parent != null) {
			g.transform.parent = parent.transform;
		}
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	/// <summary>
	/// The only helper that appends to roots; an object made by plain Make with a null parent, as
	/// in BuildBook, must be added to roots by hand to be loaded.
	/// </summary>
	GameObject Root (string name, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject g = Make (name, null, x, y, z);
		roots.Add (g);
		return g;
	}

	/// <summary>
	/// Returns its argument so deactivation can wrap a Make call inline, as in
	/// Inactive(Make("EventBlocker", ui)).
	/// </summary>
	static GameObject Inactive (GameObject g)
	{
		g.SetActive (false);
		return g;
	}

	/// <summary>A tween plays while it is enabled, so each one waits for its script to start it.</summary>
	static T Tween<T> (GameObject g) where T : UITweener, new()
	{
		T tween = g.AddComponent<T> ();
		tween.enabled = false;
		return tween;
	}

	static T Tween<T> (string name, GameObject parent) where T : UITweener, new()
	{
		// Gives the tween its own child named name, so several tweens under one parent stay on
		// separate objects; the child is active and only the tween is disabled.
		return Tween<T> (Make (name, parent));
	}

	static UILabel Label (string name, GameObject parent)
	{
		return Make (name, parent).AddComponent<UILabel> ();
	}

	static AudioSource Audio (string name, GameObject parent)
	{
		return Make (name, parent).AddComponent<AudioSource> ();
	}

	static ParticleSystem Particles (string name, GameObject parent)
	{
		GameObject g = Make (name, parent);
		// The Renderer sits beside the ParticleSystem; Program.Look reports particle state for
		// such objects and skips its texture note because a ParticleSystem is present.
		g.AddComponent<Renderer> ();
		return g.AddComponent<ParticleSystem> ();
	}

	static BlockIndicator Blocks (string name, GameObject parent)
	{
		// Builds Block1 to Block5 as children with a UISprite each, plus a parallel SpriteColors
		// array of the same length. Green drops by 0.2 per block while red stays 1 and blue 0.2,
		// so block 1 is (1, 1, 0.2) and block 5 is (1, 0.2, 0.2). Program.Shown clamps the value
		// to indicators.Length, so 5 is also the most the status line prints.
		GameObject g = Make (name, parent);
		BlockIndicator blocks = g.AddComponent<BlockIndicator> ();
		blocks.indicators = new GameObject[5];
		blocks.SpriteColors = new Color[5];
		for (int i = 0; i < 5; i++) {
			blocks.indicators [i] = Make ("Block" + (i + 1), g);
			blocks.indicators [i].AddComponent<UISprite> ();
			blocks.SpriteColors [i] = new Color (1f, 1f - i * 0.2f, 0.2f, 1f);
		}
		return blocks;
	}

	static AutoLock Button (string name, GameObject parent)
	{
		// Each menu button carries a BoxCollider, a UISprite and a UIButton beside the returned
		// AutoLock on one object.
		GameObject g = Make (name, parent);
		g.AddComponent<BoxCollider> ();
		g.AddComponent<UISprite> ();
		g.AddComponent<UIButton> ();
		return g.AddComponent<AutoLock> ();
	}

	/// <summary>A SimpleToggle whose ToggleActiveLinkage shows the window while it is checked.</summary>
	static SimpleToggle Window (string name, GameObject parent, GameObject window)
	{
		// The toggle and its linkage live on a new object under parent, while window keeps its own
		// parent. The window is deactivated here, so each window built this way starts hidden.
		GameObject g = Make (name, parent);
		SimpleToggle toggle = g.AddComponent<SimpleToggle> ();
		ToggleActiveLinkage linkage = g.AddComponent<ToggleActiveLinkage> ();
		linkage.targetSimpleToggle = toggle;
		linkage.toggleTarget = new GameObject[] { window };
		Inactive (window);
		return toggle;
	}

	static TunaSetting.RareRank Rare (ConstTuna.TunaType type)
	{
		// Three types map to RARE5, three to RARE4, four to RARE3 and three to RARE2; any type not
		// listed, such as Chara_002 or Chara_NULL, falls through to RARE1. For example, Chara_013
		// gives RARE3.
		switch (type) {
		case ConstTuna.TunaType.Chara_004:
		case ConstTuna.TunaType.Chara_008:
		case ConstTuna.TunaType.Chara_021:
			return TunaSetting.RareRank.RARE5;
		case ConstTuna.TunaType.Chara_001:
		case ConstTuna.TunaType.Chara_009:
		case ConstTuna.TunaType.Chara_020:
			return TunaSetting.RareRank.RARE4;
		case ConstTuna.TunaType.Chara_005:
		case ConstTuna.TunaType.Chara_010:
		case ConstTuna.TunaType.Chara_013:
		case ConstTuna.TunaType.Chara_016:
			return TunaSetting.RareRank.RARE3;
		case ConstTuna.TunaType.Chara_006:
		case ConstTuna.TunaType.Chara_011:
		case ConstTuna.TunaType.Chara_015:
			return TunaSetting.RareRank.RARE2;
		}
		return TunaSetting.RareRank.RARE1;
	}

	void Build ()
	{
		// The fish's spawn comes first, so its distances are fresh when the managers read them.
		GameObject spawn = Root ("TunaSpawn");
		// The holder becomes charactorStatus.setTunaParentObject near the end of Build, and the
		// spawn's DelayTransition turns it through ControllRotate. tunaMoveManager and
		// foodAnimationManager share this same DelayTransition.
		GameObject holder = Make ("TunaHolder", spawn);
		tunaDelayTransition = spawn.AddComponent<DelayTransition> ();
		tunaDelayTransition.ControllRotate = holder;

		// Targets sits at the origin, so each target's local z is also its world z: love at -3,
		// ate end at 1, evolution at 2, ate start at 5 and food at 8. FoodFall is later placed at
		// (0, 2, 8), two units above TargetFood.
		GameObject targets = Root ("Targets");
		GameObject targetFree = Make ("TargetFree", targets, 0f, 0f, 0f);
		GameObject targetLove = Make ("TargetLove", targets, 0f, 0f, -3f);
		GameObject targetAteStart = Make ("TargetAteStart", targets, 0f, 0f, 5f);
		GameObject targetFood = Make ("TargetFood", targets, 0f, 0f, 8f);
		GameObject targetAteEnd = Make ("TargetAteEnd", targets, 0f, 0f, 1f);
		// The tag lets it be found by tag as well as through the reference that
		// tunaMoveManager.targetAteEnd holds.
		targetAteEnd.tag = "MoveTargetAteEnd";
		GameObject targetEvo = Make ("TargetEvo", targets, 0f, 0f, 2f);
		GameObject cameraPoint = Make ("CameraPoint", targets, 0f, 3f, -10f);

		// The camera starts at (0, 3, -10), the same world spot as CameraPoint, its
		// TargetPosition. TargetRotate is the spawn.
		GameObject mainCamera = Root ("MainCamera", 0f, 3f, -10f);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera> ();
		DelayTransition cameraTransition = mainCamera.AddComponent<DelayTransition> ();
		cameraTransition.TargetPosition = cameraPoint;
		cameraTransition.TargetRotate = spawn;
		mainCamera.AddComponent<AdlantisInterstitial> ().enabled = false;
		mainCamera.AddComponent<DelayFOV> ();
		// The BlurEffect starts disabled; BuildHelp looks it up with GetComponent for the help
		// window's ToggleBlurEffectLinkage, so it must be added before BuildHelp runs.
		mainCamera.AddComponent<BlurEffect> ().enabled = false;

		// ConstTuna with the fish prefabs in TunaType order and the food prefabs.
		constTuna = Root ("ConstTuna").AddComponent<ConstTuna> ();
		// Index i holds the prefab for GetTunaTypeById(i), so ids 0 to 17 line up with the array;
		// BuildBook later reads TunaPrefab[i].name and GetTunaTypeById(i) with the same index.
		constTuna.TunaPrefab = new GameObject[18];
		for (int i = 0; i < 18; i++) {
			ConstTuna.TunaType type = constTuna.GetTunaTypeById (i);
			// Created with new GameObject rather than Root or Make, so the prefab is neither in
			// roots nor under any scene object.
			GameObject fish = new GameObject (type.ToString ());
			fish.tag = "Charactor";
			fish.AddComponent<Animator> ();
			TunaSetting setting = fish.AddComponent<TunaSetting> ();
			setting.name = type.ToString ();
			setting.description = "The " + type + " fish.";
			setting.nameTex = new Texture ();
			setting.rare = Rare (type);
			// Only Chara_002 is EVO1 and only Chara_003 is EVO2; every other type is EVO3,
			// whatever its rarity.
			setting.evo = type == ConstTuna.TunaType.Chara_002 ? TunaSetting.EvoRank.EVO1 : (type == ConstTuna.TunaType.Chara_003 ? TunaSetting.EvoRank.EVO2 : TunaSetting.EvoRank.EVO3);
			constTuna.TunaPrefab [i] = fish;
		}
		// The FoodType is the cast index, so the first five FoodType values map to Food_001
		// through Food_005 in order. Price and weight range grow with the index: Food_003 (i = 2)
		// costs 300, with weightInclineMin 2.5 and weightInclineMax 3.5, and each range is one
		// unit wide.
		constTuna.foodPrefab = new GameObject[5];
		int[] prices = { 0, 100, 300, 1000, 3000 };
		for (int i = 0; i < 5; i++) {
			GameObject food = new GameObject ("Food_00" + (i + 1));
			food.tag = "Food";
			FoodSetting setting = food.AddComponent<FoodSetting> ();
			setting.name = food.name;
			setting.type = (ConstTuna.FoodType)i;
			setting.price = prices [i];
			setting.weightInclineMin = 0.5f + i;
			setting.weightInclineMax = 1.5f + i;
			constTuna.foodPrefab [i] = food;
		}

		timeManager = Root ("TimeManager").AddComponent<TimeManager> ();
		timeManager.keyName = "SavedDateTime";
		timeManager.saveOnApplicationQuit = true;

		// The menu, the status labels and the tap triggers.
		GameObject ui = Root ("UI");
		nameLabel = Label ("NameLabel", ui);
		moneyLabel = Label ("MoneyLabel", ui);
		weightLabel = Label ("WeightLabel", ui);
		hungerIndicator = Blocks ("HungerIndicator", ui);
		moodIndicator = Blocks ("MoodIndicator", ui);
		messageLabel = Label ("MessageLabel", ui);
		// The returned tween is not stored. Program.Status finds it with GetComponent<TweenAlpha>,
		// treats enabled as a message just shown, and disables it again after printing.
		Tween<TweenAlpha> (messageLabel.gameObject);
		menuShipping = Button ("MenuShipping", ui);
		menuBook = Button ("MenuBook", ui);
		menuHelp = Button ("MenuHelp", ui);
		GameObject helpWindow = Make ("HelpWindow", ui);
		// The help and food menu windows start hidden through Window. helpToggle goes to
		// charactorStatus.menuHelpToggle, and foodMenuToggle is shared by checkDoAte and
		// foodAnimationManager.
		SimpleToggle helpToggle = Window ("HelpToggle", ui, helpWindow);
		foodMenu = Make ("FoodMenu", ui);
		SimpleToggle foodMenuToggle = Window ("FoodMenuToggle", ui, foodMenu);
		GameObject gotoLove = Make ("GotoLoveTrigger", ui);
		GameObject doLove = Make ("DoLoveTrigger", ui);
		GameObject doAgonize = Make ("DoAgonizeTrigger", ui);
		// The blocker starts inactive and is handed to tunaMoveManager.eventBLocker.
		GameObject blocker = Inactive (Make ("EventBlocker", ui));

		GameObject status = Root ("CharactorStatus");
		// Created here, before its references are filled, because the food buttons, CheckDoAte and
		// TunaAhe below need it. Its own fields are set near the end of Build, once
		// foodAnimationManager exists.
		charactorStatus = status.AddComponent<CharactorStatus> ();
		for (int i = 0; i < 5; i++) {
			// The buttons sit under FoodMenu, so they start hidden with it. foodType uses the same
			// cast index as the food prefabs, so FoodButton_003 matches Food_003. The UISprite is
			// both added and handed over as toggleTarget, with white as the enabled colour and
			// half grey as the disabled one.
			GameObject button = Make ("FoodButton_00" + (i + 1), foodMenu);
			button.AddComponent<BoxCollider> ();
			ToggleCheckMenuFood check = button.AddComponent<ToggleCheckMenuFood> ();
			check.charactorStatus = charactorStatus;
			check.foodType = (ConstTuna.FoodType)i;
			check.toggleTarget = button.AddComponent<UISprite> ();
			check.enableColor = new Color (1f, 1f, 1f, 1f);
			check.disableColor = new Color (0.5f, 0.5f, 0.5f, 1f);
		}

		checkDoAte = Root ("CheckDoAte").AddComponent<CheckDoAte> ();
		checkDoAte.charactorStatus = charactorStatus;
		checkDoAte.messageLabel = messageLabel;
		checkDoAte.simpleToggle = foodMenuToggle;

		// The fall tween stays disabled and is handed to foodAnimationManager as
		// foodFallAnimation. FoodParent under it is shared with
		// charactorStatus.setFoodParentObject.
		GameObject fall = Root ("FoodFall", 0f, 2f, 8f);
		TweenPosition foodFall = Tween<TweenPosition> (fall);
		GameObject foodParent = Make ("FoodParent", fall);

		tunaAnimationManager = Root ("TunaAnimationManager").AddComponent<TunaAnimationManager> ();

		// The love mode's effects.
		GameObject effects = Root ("Effects");
		ParticleSystem loveParticles = Particles ("LoveParticles", effects);
		// Inactive at start; tunaMoveManager receives the same system as loveParticleSystem.
		Inactive (loveParticles.gameObject);
		GameObject aheParent = Make ("AheParticles", effects);
		// The TunaAhe object starts inactive with its collider; tunaMoveManager gets the object as
		// eventAheCollider and the component as ahe. Its two effect prefabs are bare GameObjects
		// outside roots, while AheParticles stays active under Effects.
		GameObject aheObject = Inactive (Make ("TunaAhe", effects));
		aheObject.AddComponent<BoxCollider> ();
		TunaAhe ahe = aheObject.AddComponent<TunaAhe> ();
		ahe.defaultDistance = 50f;
		ahe.incDistance = 20f;
		ahe.charactorStatus = charactorStatus;
		ahe.aheParticleParent = aheParent;
		ahe.aheParticles = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			ahe.aheParticles [i] = new GameObject ("AheEffect" + (i + 1));
			ahe.aheParticles [i].AddComponent<ParticleSystem> ();
		}
		ahe.aheSE = aheObject.AddComponent<AudioSource> ();

		GameObject move = Root ("TunaMoveManager");
		tunaMoveManager = move.AddComponent<TunaMoveManager> ();
		tunaMoveManager.tunaDelayTransition = tunaDelayTransition;
		tunaMoveManager.mainCamera = cameraTransition;
		tunaMoveManager.TargetFree = targetFree;
		tunaMoveManager.TargetLove = targetLove;
		// LoveTriggerStart and TimerEndLoving are both disabled TweenPosition children of the
		// TunaMoveManager object.
		tunaMoveManager.LoveTriggerStart = Tween<TweenPosition> ("LoveTriggerStart", move);
		tunaMoveManager.tunaTapTriggerGotoLoveMode = gotoLove;
		tunaMoveManager.tunaTapTriggerDoLove = doLove;
		tunaMoveManager.tunaTapTriggerDoAgonize = doAgonize;
		tunaMoveManager.targetAteStart = targetAteStart;
		tunaMoveManager.targetAteEnd = targetAteEnd;
		tunaMoveManager.targetFood = targetFood;
		tunaMoveManager.eventAheCollider = aheObject;
		tunaMoveManager.ahe = ahe;
		tunaMoveManager.eventBLocker = blocker;
		tunaMoveManager.timerEndLoving = Tween<TweenPosition> ("TimerEndLoving", move);
		tunaMoveManager.loveParticleSystem = loveParticles;
		tunaMoveManager.tunaAnimationManager = tunaAnimationManager;

		// BGM with the main track playing and the three shipping tracks.
		GameObject music = Root ("BGM");
		bgm = music.AddComponent<BGM> ();
		AudioSource bgmMain = Audio ("BgmMain", music);
		// The main track starts at build time, before Load. firstAudio is what BuildShipping reads
		// as shipping.bgmMain, so it must be set before that call.
		bgmMain.Play ();
		bgm.firstAudio = bgmMain.gameObject;

		// The evolution show.
		GameObject evo = Root ("FoodAnimationManager");
		foodAnimationManager = evo.AddComponent<FoodAnimationManager> ();
		// The particles, the three tweens and the jingle tween hang under ShinkaRoot. The
		// exclamation, which starts inactive, and the three sound sources sit directly under the
		// manager's object.
		GameObject shinkaRoot = Make ("ShinkaRoot", evo);
		foodAnimationManager.tunaDelayTransition = tunaDelayTransition;
		foodAnimationManager.mainCameraDelayTransition = cameraTransition;
		foodAnimationManager.tunaCharactorStatus = charactorStatus;
		foodAnimationManager.foodFallAnimation = foodFall;
		foodAnimationManager.tunaMoveManager = tunaMoveManager;
		foodAnimationManager.setFoodParentObject = foodParent;
		foodAnimationManager.targetTunaEvoPosition = targetEvo;
		foodAnimationManager.shinkaRoot = shinkaRoot;
		foodAnimationManager.shinkaParticles = new ParticleSystem[] { Particles ("ShinkaParticles", shinkaRoot) };
		foodAnimationManager.shinkaWhiteOut = Tween<TweenPosition> ("ShinkaWhiteOut", shinkaRoot);
		foodAnimationManager.shinkaShinkaEnd = Tween<TweenPosition> ("ShinkaEnd", shinkaRoot);
		foodAnimationManager.shinkaTunaTeleport = Tween<TweenPosition> ("ShinkaTunaTeleport", shinkaRoot);
		foodAnimationManager.shinkaExclamation = Inactive (Make ("ShinkaExclamation", evo));
		foodAnimationManager.bgm = bgm;
		foodAnimationManager.shinkaRareSE1 = Audio ("ShinkaRareSE1", evo);
		foodAnimationManager.shinkaRareSE2 = Audio ("ShinkaRareSE2", evo);
		foodAnimationManager.shinkaRareSE3 = Audio ("ShinkaRareSE3", evo);
		foodAnimationManager.triggerShinkaJingle = Tween<TweenTransform> ("ShinkaJingle", shinkaRoot);
		foodAnimationManager.shinkaFxRare = new ParticleSystem[] { Particles ("ShinkaFxRare", shinkaRoot) };
		foodAnimationManager.shinkaFxName = new ParticleSystem[] { Particles ("ShinkaFxName", shinkaRoot) };
		// Five textures, the same count as the RareRank values that Rare can return.
		foodAnimationManager.shinkaTexRare = new Texture[] { new Texture (), new Texture (), new Texture (), new Texture (), new Texture () };
		foodAnimationManager.mainMenuSimpleToggle = foodMenuToggle;

		// Filled only now because it needs foodAnimationManager, which is built just above. The
		// labels and block indicators passed here are the same objects that Program.Status reads
		// through the public fields.
		charactorStatus.constTuna = constTuna;
		charactorStatus.setTunaParentObject = holder;
		charactorStatus.setFoodParentObject = foodParent;
		charactorStatus.savedTimeManager = timeManager;
		charactorStatus.tunaAnimationManager = tunaAnimationManager;
		charactorStatus.foodAnimationManager = foodAnimationManager;
		charactorStatus.menuShippingButton = menuShipping;
		charactorStatus.menuBookButton = menuBook;
		charactorStatus.menuHelpButton = menuHelp;
		charactorStatus.menuHelpToggle = helpToggle;
		charactorStatus.hungerValueBlockIndicator = hungerIndicator;
		charactorStatus.moodValueBlockIndicator = moodIndicator;
		charactorStatus.moneyValueUILabel = moneyLabel;
		charactorStatus.weightValueUILabel = weightLabel;
		charactorStatus.nameUILabel = nameLabel;

		// Each helper relies on objects made above: BuildShipping on bgm.firstAudio, BuildBook on
		// the fish prefabs, BuildMenuWidgets on the ad object, BuildHelp on the main camera's
		// BlurEffect, and BuildDebug on the controller and orbit returned by the calls before it.
		BuildShipping (music, ui, spawn);
		BuildBook ();
		BuildCoins ();
		GameObject ad = BuildAds (mainCamera, ui);
		DelayTransition controller = BuildCameraController (ui);
		RotateAround orbit = BuildMovingThings (targetFree, mainCamera);
		BuildMenuWidgets (ui, ad);
		BuildHelp (helpWindow, mainCamera);
		BuildDebug (cameraTransition, controller, orbit);
	}

	void BuildShipping (GameObject music, GameObject ui, GameObject spawn)
	{
		GameObject stage = Root ("Shipping");
		shipping = stage.AddComponent<Shipping> ();
		shipping.charactorStatus = charactorStatus;
		// The three shipping stages start inactive, each with its own TunaBox child.
		shipping.mainSceneObject = new GameObject[] { ui, spawn };
		shipping.shippingSceneObjectNormal = Inactive (Make ("ShippingNormal", stage));
		shipping.shippingSceneObjectNormalTunaBox = Make ("TunaBoxNormal", shipping.shippingSceneObjectNormal);
		shipping.shippingSceneObjectExpensive = Inactive (Make ("ShippingExpensive", stage));
		shipping.shippingSceneObjectExpensiveTunaBox = Make ("TunaBoxExpensive", shipping.shippingSceneObjectExpensive);
		shipping.shippingSceneObjectUltimate = Inactive (Make ("ShippingUltimate", stage));
		shipping.shippingSceneObjectUltimateTunaBox = Make ("TunaBoxUltimate", shipping.shippingSceneObjectUltimate);

		GameObject window = Inactive (Make ("ResultWindow", stage));
		shipping.ResultWindow = window;
		shipping.resultName = Label ("ResultName", window);
		shipping.resultRare = Blocks ("ResultRare", window);
		shipping.resultWeight = Label ("ResultWeight", window);
		shipping.resultPrice = Label ("ResultPrice", window);
		// TunaShippingResult gets the same weight label and rare indicator that shipping holds, so
		// both components point at one set of widgets.
		TunaShippingResult result = window.AddComponent<TunaShippingResult> ();
		result.charactorStatus = charactorStatus;
		result.weightValue = shipping.resultWeight;
		result.rareValue = shipping.resultRare;

		// Six TweenAlpha children of the Shipping object, each disabled until something enables
		// it; the last one also carries a UILabel.
		shipping.blackoutToShipping = Tween<TweenAlpha> ("BlackoutToShipping", stage);
		shipping.blackinToShipping = Tween<TweenAlpha> ("BlackinToShipping", stage);
		shipping.showresult = Tween<TweenAlpha> ("ShowResultTween", stage);
		shipping.blackinInitStatus = Tween<TweenAlpha> ("BlackinInitStatus", stage);
		shipping.blackinMainScene = Tween<TweenAlpha> ("BlackinMainScene", stage);
		shipping.messageStaticNewTuna = Tween<TweenAlpha> ("MessageStaticNewTuna", stage);
		shipping.messageStaticNewTuna.gameObject.AddComponent<UILabel> ();

		shipping.bgm = bgm;
		// Relies on bgm.firstAudio having been set to BgmMain in Build. The three rare tracks are
		// added under BGM but not started.
		shipping.bgmMain = bgm.firstAudio;
		shipping.bgmShippingRare1 = Audio ("BgmShippingRare1", music).gameObject;
		shipping.bgmShippingRare2 = Audio ("BgmShippingRare2", music).gameObject;
		shipping.bgmShippingRare3 = Audio ("BgmShippingRare3", music).gameObject;
	}

	void BuildBook ()
	{
		// Book has no parent and is added to roots only after the Window call, so BookMenu, which
		// Root creates inside that call, lands in roots first. Book starts hidden.
		GameObject book = Make ("Book", null);
		SimpleToggle bookToggle = Window ("BookToggle", Root ("BookMenu"), book);
		roots.Add (book);

		// Window does not reparent its window, so BookDetail is moved under Book by hand two lines
		// down and reaches the scene through Book. Its type starts as Chara_NULL.
		GameObject detail = Make ("BookDetail", null);
		SimpleToggle detailToggle = Window ("BookDetailToggle", book, detail);
		detail.transform.parent = book.transform;
		tunaBookDetail = detail.AddComponent<TunaBookDetail> ();
		tunaBookDetail.type = ConstTuna.TunaType.Chara_NULL;
		tunaBookDetail.charactorStatus = charactorStatus;
		tunaBookDetail.tunaParent = Make ("DetailTunaParent", detail);
		tunaBookDetail.description = Label ("Description", detail);
		tunaBookDetail.moneyValue = Label ("MaximumPrice", detail);
		tunaBookDetail.weightValue = Label ("MaximumWeight", detail);
		tunaBookDetail.rareValue = Blocks ("Rare", detail);

		// Each entry is named after its prefab and placed 100 units lower than the last, so entry
		// 17 sits at y = -1700 under Book. All 18 entries share one detailToggle and one
		// tunaBookDetail.
		for (int i = 0; i < 18; i++) {
			GameObject entry = Make (constTuna.TunaPrefab [i].name, book, 0f, -100f * i, 0f);
			Make ("name", entry).AddComponent<UILabel> ();
			Make ("Background", entry).AddComponent<BoxCollider> ();
			Make ("tunaParent", entry);
			TunaBookList list = entry.AddComponent<TunaBookList> ();
			list.charactorStatus = charactorStatus;
			list.tunaType = constTuna.GetTunaTypeById (i);
			list.bookDetailWindowSimpleToggle = detailToggle;
			list.tunaBookDetail = tunaBookDetail;
		}
	}

	void BuildCoins ()
	{
		GameObject machine = Root ("TabeneCoin");
		tabeneCoin = machine.AddComponent<TabeneCoin> ();
		tabeneCoin.charactorStatus = charactorStatus;
		tabeneCoin.ground = Make ("CoinGround", machine).AddComponent<BoxCollider> ();
		// The coin prefabs and coinWeight are parallel arrays: index 0 is the 100 coin with weight
		// 3 and index 1 is the 500 coin with weight 1. The coins are not in roots.
		tabeneCoin.coins = new GameObject[2];
		int[] money = { 100, 500 };
		for (int i = 0; i < 2; i++) {
			GameObject coin = new GameObject ("Coin" + money [i]);
			coin.AddComponent<TabeneCoinSetting> ().money = money [i];
			coin.AddComponent<Rigidbody> ();
			tabeneCoin.coins [i] = coin;
		}
		tabeneCoin.coinWeight = new float[] { 3f, 1f };
		tabeneCoin.vent = Make ("Vent", machine);
		tabeneCoin.vent.AddComponent<BoxCollider> ();
		tabeneCoin.ejectionPort = Make ("EjectionPort", machine, 0f, 1f, 0f);
		tabeneCoin.maxCount = 10;
		tabeneCoin.tabeneko = Make ("Tabeneko", machine).AddComponent<Animation> ();
		tabeneCoin.delayCoin = Tween<TweenTransform> ("DelayCoin", machine);
		tabeneCoin.addSE = Audio ("CoinSE", machine);
		// bombMin and bombMax bound a box from (-1, 2, -1) to (1, 4, 1). The ejection port sits
		// one unit above the machine's origin.
		tabeneCoin.bombMin = new Vector3 (-1f, 2f, -1f);
		tabeneCoin.bombMax = new Vector3 (1f, 4f, 1f);
	}

	GameObject BuildAds (GameObject mainCamera, GameObject ui)
	{
		// The ad list comes from AD_SOURCE, else from the list shipped beside the example.
		GameObject board = Root ("AdBoard", 6f, 2f, 4f);
		board.AddComponent<Renderer> ();
		GameObject adObject = Root ("Ad", 6f, 2f, 4f);
		adObject.AddComponent<BoxCollider> ();
		Ad ad = adObject.AddComponent<Ad> ();
		ad.Target = board;
		// The variable is read once, during construction, so changing it after a MainScene exists
		// does not reach this Ad.
		ad.GetSource = System.Environment.GetEnvironmentVariable ("AD_SOURCE") ?? "ads-%PLATFORM%.json";
		adObject.AddComponent<TestCode> ();

		TunaAd tunaAd = Root ("TunaAd", 6f, 2f, 4f).AddComponent<TunaAd> ();
		tunaAd.gameObject.AddComponent<BoxCollider> ();
		tunaAd.FOV = 30f;
		tunaAd.URL = "https://example.com/board";
		// The camera property yields the Camera added to MainCamera at the start of Build.
		tunaAd.mainCamera = mainCamera.camera;
		tunaAd.rotateTarget = board;
		tunaAd.canceler = Inactive (Make ("TunaAdCanceler", ui));

		Make ("Share", ui).AddComponent<AndroidTextIntent> ();
		// Returned so BuildMenuWidgets can make it the target of ColliderSendMessage.
		return adObject;
	}

	/// <summary>Drags turn the pivot whose point the controller camera follows; tilts turn that camera.</summary>
	DelayTransition BuildCameraController (GameObject ui)
	{
		GameObject pivot = Root ("ControllerPivot");
		GameObject point = Make ("ControllerPoint", pivot, 0f, 2f, -8f);
		// Starts at (0, 2, -8), where ControllerPoint is while the pivot is still at the origin.
		GameObject controller = Root ("ControllerCamera", 0f, 2f, -8f);
		controller.AddComponent<Camera> ();
		DelayTransition follow = controller.AddComponent<DelayTransition> ();
		follow.TargetPosition = point;
		follow.TargetRotate = pivot;
		controller.AddComponent<GyroscopeControll> ().CameraObject = controller;
		for (int i = 0; i < 2; i++) {
			// x = 2i - 1 puts SubCamera1 at -1 and SubCamera2 at +1 on either side of the
			// controller camera, which they move with as children.
			GameObject sub = Make ("SubCamera" + (i + 1), controller, 2f * i - 1f, 0f, 0f);
			sub.tag = "SubCamera";
			sub.AddComponent<Camera> ();
		}

		GameObject area = Make ("DragController", ui);
		area.AddComponent<BoxCollider> ();
		// The drag area turns the pivot, not the camera. The returned DelayTransition backs both
		// controller sliders in BuildDebug.
		area.AddComponent<DragController> ().targetObject = pivot;
		return follow;
	}

	/// <summary>The orbit carries the bubbles, so they come near the main camera and go far from it.</summary>
	RotateAround BuildMovingThings (GameObject centre, GameObject mainCamera)
	{
		// The orbit starts at z = -12 and turns around TargetFree; TunaRotateRand gets the range
		// 20 to 40 and workFirst set.
		RotateAround orbit = Root ("RotateAround", 0f, 0f, -12f).AddComponent<RotateAround> ();
		orbit.aroundTarget = centre;
		TunaRotateRand rand = orbit.gameObject.AddComponent<TunaRotateRand> ();
		rand.rotateAround = orbit;
		rand.randMin = 20f;
		rand.randMax = 40f;
		rand.workFirst = true;

		// Both distance-driven systems on the orbit use 10, while the bubbles' own hider uses 6.
		Particles ("EnableParticleSystemWithDistance", orbit.gameObject).gameObject.AddComponent<EnableParticleSystemWithDistance> ().distance = 10f;
		ToggleParticleSystemWithDistance emitter = Particles ("ToggleParticleSystemWithDistance", orbit.gameObject).gameObject.AddComponent<ToggleParticleSystemWithDistance> ();
		emitter.distance = 10f;
		ParticleSystem bubbles = Particles ("BubbleParticles", orbit.gameObject);
		// maxParticles, the array size and the SetParticles count are all 3, so every held
		// particle fits. z = 4i - 4 gives -4, 0 and 4, each particle with lifetime 5 and opaque
		// white, which is the alpha Program.Look prints per particle.
		bubbles.maxParticles = 3;
		ParticleSystem.Particle[] held = new ParticleSystem.Particle[3];
		for (int i = 0; i < 3; i++) {
			held [i].position = new Vector3 (0f, 0f, 4f * i - 4f);
			held [i].lifetime = 5f;
			held [i].color = new Color32 (255, 255, 255, 255);
		}
		bubbles.SetParticles (held, 3);
		bubbles.Play ();
		ToggleParticleSystemWithDistance hider = bubbles.gameObject.AddComponent<ToggleParticleSystemWithDistance> ();
		hider.toggleTarget = ToggleParticleSystemWithDistance.ParticleTarget.Particles;
		hider.distance = 6f;

		TeleportationAround jumper = Root ("TeleportationAround").AddComponent<TeleportationAround> ();
		jumper.AroundTarget = centre;
		// Teleport offsets range from (-3, -1, -3) to (3, 1, 3) with TargetFree as AroundTarget.
		jumper.TeleportationMin = new Vector3 (-3f, -1f, -3f);
		jumper.TeleportationMax = new Vector3 (3f, 1f, 3f);
		Root ("StaticTransition", 0f, 5f, 10f).AddComponent<StaticTransition> ().TargetRotate = mainCamera;

		GameObject tapTarget = Root ("TapTarget");
		tapTarget.AddComponent<BoxCollider> ();
		tapTarget.AddComponent<ParticleSystem> ();
		GameObject tapArea = Root ("TapEnable");
		tapArea.AddComponent<BoxCollider> ();
		TapEnable tap = tapArea.AddComponent<TapEnable> ();
		tap.dragTarget = tapTarget;
		// TapEnable reacts to press and drag on its area and has TapTarget as dragTarget.
		tap.actionTypes = new TapEnable.ActionType[] { TapEnable.ActionType.Press, TapEnable.ActionType.Drag };
		return orbit;
	}

	void BuildMenuWidgets (GameObject ui, GameObject ad)
	{
		UILabel hint = Label ("DefaultDisabled", ui);
		hint.text = "Tap the fish";
		// Added directly rather than through Tween, so this TweenAlpha keeps the enabled state
		// that AddComponent gives it.
		hint.gameObject.AddComponent<TweenAlpha> ();
		hint.gameObject.AddComponent<DefaultDisabled> ();
		GameObject notify = Make ("FinishedNotify", ui);
		notify.AddComponent<BoxCollider> ();
		notify.AddComponent<UISprite> ();
		notify.AddComponent<FinishedNotify> ().DefaultDisableCollider = true;
		// UISetLib puts the windows that it loads under Panel, which the scene keeps off until Awake.
		GameObject panel = Inactive (Root ("Panel"));
		Make ("AwakeEnableGameobjects", ui).AddComponent<AwakeEnableGameobjects> ().gameObjects = new GameObject[] { panel };
		// The target is the ad object returned by BuildAds.
		Make ("ColliderSendMessage", ui).AddComponent<ColliderSendMessage> ().target = ad;
		Make ("SelectFoods", ui).AddComponent<SelectFoods> ();
	}

	void BuildHelp (GameObject helpWindow, GameObject mainCamera)
	{
		// GetComponent finds the BlurEffect that Build added to the main camera; called before
		// that point, it would return null.
		helpWindow.AddComponent<ToggleBlurEffectLinkage> ().mainCameraBlurEffect = mainCamera.GetComponent<BlurEffect> ();
		PageSlider slider = Make ("PageSlider", helpWindow).AddComponent<PageSlider> ();
		slider.Pages = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			slider.Pages [i] = Make ("HelpPage" + (i + 1), slider.gameObject);
			// Each page holds an "open" child with a "close" child inside it. Only HelpPage1 stays
			// active, because SetActive gets i == 0.
			Make ("close", Make ("open", slider.Pages [i]));
			slider.Pages [i].SetActive (i == 0);
		}
		slider.LeftToRight = Tween<TweenPosition> ("LeftToRight", slider.gameObject);
		slider.RightToLeft = Tween<TweenPosition> ("RightToLeft", slider.gameObject);
	}

	static UISlider Slider (string name, GameObject parent, DebugMenuAction debug, string method)
	{
		UISlider slider = Make (name, parent).AddComponent<UISlider> ();
		// The handler is named by string, so method must match a method on DebugMenuAction, and
		// renaming that method means changing the string passed at each call here.
		slider.onChange.Add (new EventDelegate (debug, method));
		return slider;
	}

	static UIToggle Toggle (string name, GameObject parent, DebugMenuAction debug, string method)
	{
		UIToggle toggle = Make (name, parent).AddComponent<UIToggle> ();
		toggle.onChange.Add (new EventDelegate (debug, method));
		return toggle;
	}

	/// <summary>The secret swipe opens the debug menu; its sliders and toggles call the menu through onChange.</summary>
	void BuildDebug (DelayTransition cameraTransition, DelayTransition controller, RotateAround orbit)
	{
		GameObject overlay = Root ("OutputDebugPrintLabel");
		overlay.tag = "DebugPrint";
		OutputDebugPrintLabel print = overlay.AddComponent<OutputDebugPrintLabel> ();
		print.ShowFPS = true;

		GameObject root = Root ("Debug");
		GameObject menu = Make ("DebugMenu", root);
		GameObject swipeArea = Make ("KonamiCommand", root);
		swipeArea.AddComponent<BoxCollider> ();
		KonamiCommand konami = swipeArea.AddComponent<KonamiCommand> ();
		konami.defaultDistance = 50f;
		// The debug menu starts hidden through Window, and KonamiCommand gets the toggle that
		// shows it.
		konami.simpleToggle = Window ("DebugMenuToggle", root, menu);

		DebugMenuAction debug = Make ("DebugMenuAction", menu).AddComponent<DebugMenuAction> ();
		GameObject d = debug.gameObject;
		debug.mainCameraDelayTransition = cameraTransition;
		debug.toggleMainCameraDelayTransition = Toggle ("MainCameraLookAtToggle", d, debug, "ToggleCameraDelayTransition");
		debug.outputDebugPrintLabel = print;
		debug.toggleOutputDebugPrintLabel = Toggle ("OverlayToggle", d, debug, "ToggleOutputDebugPrintLabelIsEnable");
		debug.toggleSubCamera = Toggle ("SubCameraToggle", d, debug, "ToggleSubCamera");
		// Only the sub camera toggle gets startsActive set.
		debug.toggleSubCamera.startsActive = true;
		// FogToggle's onChange calls ToggleFog, but the toggle itself is not stored on debug.
		Toggle ("FogToggle", d, debug, "ToggleFog");
		debug.fogStartDistanceSlider = Slider ("FogStartSlider", d, debug, "SliderFogStartDistance");
		debug.fogStartDistanceLabel = Label ("FogStartLabel", d);
		debug.fogEndDistanceSlider = Slider ("FogEndSlider", d, debug, "SliderFogEndDistance");
		debug.fogEndDistanceLabel = Label ("FogEndLabel", d);
		debug.mainCameraLookSpeedSlider = Slider ("LookSpeedSlider", d, debug, "SliderCameraDelayTransition");
		debug.mainCameraLookSpeedLabel = Label ("LookSpeedLabel", d);
		// cameraTransition serves both as the look-speed value and, through its camera, as the
		// field-of-view target.
		debug.mainCameraLookSpeedValue = cameraTransition;
		debug.mainCameraFieldOfView = cameraTransition.camera;
		debug.mainCameraFieldOfViewSlider = Slider ("FieldOfViewSlider", d, debug, "SliderMainCameraFieldOfView");
		debug.mainCameraFieldOfViewLabel = Label ("FieldOfViewLabel", d);
		debug.targetRotateSpeedSlider = Slider ("RotateSpeedSlider", d, debug, "SliderTunaRotateSpeed");
		debug.targetRotateSpeedLabel = Label ("RotateSpeedLabel", d);
		debug.targetRotateSpeedValue = orbit;
		debug.contorollerLookSpeedSlider = Slider ("ControllerLookSpeedSlider", d, debug, "SliderContorollerLookSpeed");
		debug.contorollerLookSpeedLabel = Label ("ControllerLookSpeedLabel", d);
		debug.contorollerLookSpeedValue = controller;
		debug.contorollerMoveSpeedSlider = Slider ("ControllerMoveSpeedSlider", d, debug, "SliderContorollerMoveSpeed");
		debug.contorollerMoveSpeedLabel = Label ("ControllerMoveSpeedLabel", d);
		debug.contorollerMoveSpeedValue = controller;
		debug.tunatypeDebugValueRange = Make ("ValueRange", d).AddComponent<ValueRange> ();
		debug.tunatypeCharactorStatus = charactorStatus;
		debug.tunatypeValue = Label ("TunaTypeLabel", d);
		debug.tunatypeCountObject = constTuna;
		debug.tunaMoveManager = tunaMoveManager;
		debug.charactorStatusMoneyValue = Label ("MoneyValue", d);
		debug.charactorStatusWeightValue = Label ("WeightValue", d);
		debug.charactorStatusRareValue = Label ("RareValue", d);
		debug.charactorStatusLeftUntilTheEvolution = Label ("LeftUntilTheEvolution", d);
		debug.charactorStatusBaitCount = Label ("BaitCount", d);
		debug.charactorStatusStemma = Label ("Stemma", d);

		DebugChangePage pages = Make ("DebugChangePage", menu).AddComponent<DebugChangePage> ();
		// Five pages made with Make, so unlike the help pages all of them start active.
		pages.pages = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			pages.pages [i] = Make ("DebugPage" + (i + 1), pages.gameObject);
		}
	}
}
