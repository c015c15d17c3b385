using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs 12 to 23 of shared/JOBS.md, each in a small scene on the stand-in host.</summary>
public class HostJobTests : EngineTest
{
	/// <summary>Receives the clicks that ColliderSendMessage and TestCode forward.</summary>
	public class ClickReceiver : MonoBehaviour
	{
		public int clicks;

		void OnClick ()
		{
			clicks++;
		}
	}

	static string TempFile (string name, string text)
	{
		string path = Path.Combine (Path.GetTempPath (), Guid.NewGuid () + "-" + name);
		File.WriteAllText (path, text);
		return path;
	}

	internal static TunaAd BuildTunaAd (string url)
	{
		GameObject cameraObject = Make ("MainCamera", null);
		cameraObject.AddComponent<Camera> ();
		cameraObject.AddComponent<DelayTransition> ().TargetRotate = Make ("Fish", cameraObject);
		cameraObject.AddComponent<DelayFOV> ();
		TunaAd ad = Make ("TunaAd", null).AddComponent<TunaAd> ();
		ad.FOV = 30f;
		ad.URL = url;
		ad.mainCamera = cameraObject.GetComponent<Camera> ();
		ad.rotateTarget = ad.gameObject;
		ad.canceler = Make ("Canceler", null);
		ad.canceler.SetActive (false);
		Host.Load (cameraObject, ad.gameObject, ad.canceler);
		Frames (1);
		return ad;
	}

	[Fact]
	public void Job12_Ads ()
	{
		string image = TempFile ("ad.png", "png");
		string list = TempFile ("ads-windows.json", "[{\"image\": \"" + new Uri (image) + "\", \"url\": \"https://ads.test/tuna\", \"label\": \"Tuna\"}]");
		Ad ad = Make ("Ad", null).AddComponent<Ad> ();
		ad.GetSource = new Uri (list).ToString ().Replace ("windows", "%PLATFORM%");
		ad.Target = Make ("Board", null);
		ad.Target.AddComponent<Renderer> ();
		Host.Load (ad.gameObject, ad.Target);
		Frames (1);
		Assert.NotNull (ad.Target.renderer.material.mainTexture);
		Host.Click (ad.gameObject);
		Assert.Contains ("OpenURL: https://ads.test/tuna", Host.printed);

		TunaAd board = BuildTunaAd ("https://ads.test/board");
		DelayTransition look = board.mainCamera.GetComponent<DelayTransition> ();
		GameObject before = look.TargetRotate;
		board.clicked ();
		Assert.Same (board.rotateTarget, look.TargetRotate);
		Assert.Equal (30f, board.mainCamera.GetComponent<DelayFOV> ().FOV);
		Assert.True (board.canceler.activeSelf);
		board.clicked ();
		Assert.Contains ("OpenURL: https://ads.test/board", Host.printed);
		board.cancelClicked ();
		Assert.Same (before, look.TargetRotate);
		Assert.Equal (60f, board.mainCamera.GetComponent<DelayFOV> ().FOV);
		Assert.False (board.canceler.activeSelf);
	}

	[Fact]
	public void Job13_ShareText ()
	{
		AndroidJavaObject.calls.Clear ();
		AndroidTextIntent share = Make ("Share", null).AddComponent<AndroidTextIntent> ();
		share.Send ("I raised a fish");
		Assert.Contains ("android.content.Intent.setAction(android.intent.action.SEND)", AndroidJavaObject.calls);
		Assert.Contains ("android.content.Intent.setType(text/plain)", AndroidJavaObject.calls);
		Assert.Contains ("android.content.Intent.putExtra(android.intent.extra.TEXT, I raised a fish)", AndroidJavaObject.calls);
		Assert.Equal ("currentActivity.startActivity(android.content.Intent)", AndroidJavaObject.calls [AndroidJavaObject.calls.Count - 1]);
	}

	[Fact]
	public void Job14_CameraByHand ()
	{
		GameObject cameraObject = Make ("Camera", null);
		cameraObject.AddComponent<Camera> ();
		DelayFOV fov = cameraObject.AddComponent<DelayFOV> ();
		DragController drag = Make ("DragArea", null).AddComponent<DragController> ();
		drag.targetObject = Make ("Pivot", null);
		GyroscopeControll gyro = Make ("Gyro", null).AddComponent<GyroscopeControll> ();
		gyro.CameraObject = cameraObject;
		Host.Load (cameraObject, drag.gameObject, drag.targetObject, gyro.gameObject);
		Frames (1);

		Host.Drag (drag.gameObject, new Vector2 (50f, 0f));
		Assert.InRange (drag.targetObject.transform.eulerAngles.y, 354.9f, 355.1f);
		Host.Drag (drag.gameObject, new Vector2 (50f, 300f));
		Assert.InRange (drag.targetObject.transform.eulerAngles.x, 19.9f, 20.1f);

		Host.Tilt (new Vector3 (0f, 0f, -1f));
		Frames (50);
		Host.Tilt (new Vector3 (0.5f, 0f, -1f));
		Frames (40);
		Assert.Equal (0f, cameraObject.transform.eulerAngles.y);
		Host.Tilt (new Vector3 (0f, 0f, -1f));
		Frames (200);
		float before = cameraObject.transform.eulerAngles.y;
		Host.Tilt (new Vector3 (0.5f, 0f, -1f));
		Frames (1);
		Assert.InRange ((before - cameraObject.transform.eulerAngles.y + 360f) % 360f, 7f, 8f);

		fov.SetFOV (30f);
		Frames (1);
		Assert.InRange (cameraObject.GetComponent<Camera> ().fieldOfView, 56.9f, 57.1f);
	}

	[Fact]
	public void Job15_FollowingAndOrbiting ()
	{
		GameObject target = Make ("Target", null, 10f, 0f, 0f);
		DelayTransition follower = Make ("Follower", null).AddComponent<DelayTransition> ();
		follower.TargetPosition = target;
		StaticTransition watcher = Make ("Watcher", null).AddComponent<StaticTransition> ();
		watcher.TargetRotate = target;
		RotateAround orbit = Make ("Orbit", null, 5f, 0f, 0f).AddComponent<RotateAround> ();
		orbit.aroundTarget = Make ("Centre", null);
		orbit.speedMax = 90f;
		TunaRotateRand rand = orbit.gameObject.AddComponent<TunaRotateRand> ();
		rand.rotateAround = orbit;
		rand.randMin = 80f;
		rand.randMax = 100f;
		rand.workFirst = true;
		TeleportationAround jumper = Make ("Jumper", null).AddComponent<TeleportationAround> ();
		jumper.AroundTarget = target;
		jumper.TeleportationMin = new Vector3 (-1f, -1f, -1f);
		jumper.TeleportationMax = new Vector3 (1f, 1f, 1f);
		Host.Load (target, follower.gameObject, watcher.gameObject, orbit.gameObject, orbit.aroundTarget, jumper.gameObject);

		Host.Frame (0.1f);
		Assert.InRange (Vector3.Distance (Vector3.zero, follower.transform.position), 0.99f, 1.01f);
		Assert.InRange (follower.transform.eulerAngles.y, 8.9f, 9.1f);
		Assert.InRange (watcher.transform.eulerAngles.y, 89.9f, 90.1f);
		Assert.InRange (orbit.speedMax, 80f, 100f);
		Assert.InRange (Vector3.Distance (orbit.transform.position, orbit.aroundTarget.transform.position), 4.99f, 5.01f);
		Assert.True (orbit.transform.position.z < -0.5f);
		Vector3 offset = jumper.transform.position - target.transform.position;
		Assert.True (Math.Abs (offset.x) <= 1f && Math.Abs (offset.y) <= 1f && Math.Abs (offset.z) <= 1f);
	}

	[Fact]
	public void Job16_TapTarget ()
	{
		GameObject cameraObject = Make ("MainCamera", null);
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera> ();
		TapEnable tap = Make ("TapArea", null).AddComponent<TapEnable> ();
		tap.dragTarget = Make ("Sparkle", null, 5f, 5f, 5f);
		tap.dragTarget.AddComponent<BoxCollider> ();
		tap.dragTarget.AddComponent<ParticleSystem> ();
		tap.actionTypes = new TapEnable.ActionType[] { TapEnable.ActionType.Press };
		Host.Load (cameraObject, tap.gameObject, tap.dragTarget);
		Assert.False (tap.dragTarget.collider.enabled);

		Host.Release (tap.gameObject, new Vector2 (100f, 100f));
		Assert.False (tap.dragTarget.collider.enabled);
		Host.Press (tap.gameObject, new Vector2 (320f, 480f));
		Assert.True (tap.dragTarget.collider.enabled);
		Assert.True (tap.dragTarget.particleSystem.isPlaying);
		Assert.True (Vector3.Distance (new Vector3 (0f, 0f, 1f), tap.dragTarget.transform.position) < 0.001f);
	}

	[Fact]
	public void Job17_LocksIndicatorsAndToggles ()
	{
		GameObject button = Make ("Button", null);
		button.AddComponent<BoxCollider> ();
		UISprite sprite = button.AddComponent<UISprite> ();
		UIButton uiButton = button.AddComponent<UIButton> ();
		AutoLock autoLock = button.AddComponent<AutoLock> ();
		BlockIndicator blocks = Make ("Blocks", null).AddComponent<BlockIndicator> ();
		blocks.indicators = new GameObject[] { Make ("B1", blocks.gameObject), Make ("B2", blocks.gameObject), Make ("B3", blocks.gameObject) };
		blocks.SpriteColors = new Color[] { new Color (1f, 0f, 0f, 1f), new Color (0f, 1f, 0f, 1f), new Color (0f, 0f, 1f, 1f) };
		blocks.indicators [2].AddComponent<UISprite> ();
		SimpleToggle toggle = Make ("Toggle", null).AddComponent<SimpleToggle> ();
		ToggleActiveLinkage linkage = toggle.gameObject.AddComponent<ToggleActiveLinkage> ();
		linkage.targetSimpleToggle = toggle;
		GameObject window = Make ("Window", null);
		linkage.toggleTarget = new GameObject[] { window };
		ToggleBlurEffectLinkage blur = window.AddComponent<ToggleBlurEffectLinkage> ();
		blur.mainCameraBlurEffect = Make ("Camera", null).AddComponent<BlurEffect> ();
		Host.Load (button, blocks.gameObject, toggle.gameObject, window, blur.mainCameraBlurEffect.gameObject);
		Frames (1);
		Assert.False (window.activeSelf);
		Assert.False (blur.mainCameraBlurEffect.enabled);

		autoLock.DoLock ();
		Assert.False (uiButton.isEnabled);
		Assert.False (button.collider.enabled);
		Assert.Equal (uiButton.disabledColor, sprite.color);
		autoLock.DoUnlock ();
		Assert.True (uiButton.isEnabled);
		Assert.Equal (uiButton.defaultColor, sprite.color);

		blocks.SetValue (3);
		Frames (1);
		Assert.True (blocks.indicators [2].activeSelf);
		Assert.Equal (new Color (0f, 0f, 1f, 1f), blocks.indicators [2].GetComponent<UISprite> ().color);
		blocks.indicatorType = BlockIndicator.type.Switching;
		blocks.SetValue (2);
		Frames (1);
		Assert.False (blocks.indicators [0].activeSelf);
		Assert.True (blocks.indicators [1].activeSelf);
		Assert.False (blocks.indicators [2].activeSelf);

		toggle.toggle ();
		Frames (1);
		Assert.True (window.activeSelf);
		Assert.True (blur.mainCameraBlurEffect.enabled);
	}

	[Fact]
	public void Job17_WidgetsThatHideForwardAndCount ()
	{
		UILabel label = Make ("Label", null).AddComponent<UILabel> ();
		TweenAlpha fade = label.gameObject.AddComponent<TweenAlpha> ();
		label.gameObject.AddComponent<DefaultDisabled> ();
		GameObject panel = Make ("Panel", null);
		panel.AddComponent<DefaultDisabled> ();
		FinishedNotify notify = Make ("Notify", null).AddComponent<FinishedNotify> ();
		notify.gameObject.AddComponent<BoxCollider> ();
		notify.DefaultDisableCollider = true;
		GameObject hidden = Make ("Hidden", null);
		hidden.SetActive (false);
		AwakeEnableGameobjects enabler = Make ("Enabler", null).AddComponent<AwakeEnableGameobjects> ();
		enabler.gameObjects = new GameObject[] { hidden, null };
		GameObject receiver = Make ("Receiver", null);
		receiver.AddComponent<BoxCollider> ();
		ClickReceiver clicks = receiver.AddComponent<ClickReceiver> ();
		receiver.AddComponent<TestCode> ();
		ColliderSendMessage forward = Make ("Forward", null).AddComponent<ColliderSendMessage> ();
		forward.target = receiver;
		ValueRange range = Make ("Range", null).AddComponent<ValueRange> ();
		range.max = 2;
		SelectFoods foods = Make ("Foods", null).AddComponent<SelectFoods> ();
		Host.Load (label.gameObject, panel, notify.gameObject, hidden, enabler.gameObject, receiver, forward.gameObject, range.gameObject, foods.gameObject);
		Assert.True (hidden.activeSelf);
		Frames (1);
		Assert.Equal (0f, label.color.a);
		Assert.False (fade.enabled);
		Assert.False (panel.activeSelf);
		Assert.False (notify.collider.enabled);
		notify.SetColliderTrue ();
		Assert.True (notify.collider.enabled);
		notify.SetActiveToggle ();
		Assert.False (notify.gameObject.activeSelf);

		forward.SendOnClick ();
		receiver.GetComponent<TestCode> ().Enable ();
		Assert.Equal (2, clicks.clicks);

		range.Increment ();
		range.Increment ();
		range.Increment ();
		Assert.Equal (2, range.value);
		foods.Sushiotoko ();
		Assert.Contains ("Sushi", Host.printed);
	}

	[Fact]
	public void Job18_Pages ()
	{
		PageSlider slider = Make ("Slider", null).AddComponent<PageSlider> ();
		slider.Pages = new GameObject[] { Make ("P1", slider.gameObject), Make ("P2", slider.gameObject), Make ("P3", slider.gameObject) };
		slider.Pages [1].SetActive (false);
		slider.Pages [2].SetActive (false);
		slider.LeftToRight = slider.gameObject.AddComponent<TweenPosition> ();
		slider.RightToLeft = slider.gameObject.AddComponent<TweenPosition> ();
		DebugChangePage debugPages = Make ("DebugPages", null).AddComponent<DebugChangePage> ();
		debugPages.pages = new GameObject[] { Make ("D1", debugPages.gameObject), Make ("D2", debugPages.gameObject) };
		Host.Load (slider.gameObject, debugPages.gameObject);
		Frames (1);
		Assert.False (debugPages.pages [1].activeSelf);

		slider.PageNext ();
		Assert.True (slider.Pages [1].activeSelf);
		Assert.Equal (new Vector3 (660f, 0f, 0f), slider.Pages [1].transform.localPosition);
		Assert.True (slider.LeftToRight.enabled);
		slider.EndSlideAnimation ();
		Assert.False (slider.Pages [0].activeSelf);

		slider.PagePrev ();
		slider.PagePrev ();
		Assert.True (slider.Pages [2].activeSelf);
		Assert.Equal (new Vector3 (-660f, 0f, 0f), slider.Pages [2].transform.localPosition);
		Assert.True (slider.RightToLeft.enabled);

		debugPages.OnChangePage2 ();
		Assert.False (debugPages.pages [0].activeSelf);
		Assert.True (debugPages.pages [1].activeSelf);
	}

	[Fact]
	public void Job19_UILoader ()
	{
		GameObject panel = Make ("Panel", null, 100f, 50f, 0f);
		panel.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		GameObject prefab = Make ("Window", null, 10f, 20f, 0f);
		prefab.transform.localScale = new Vector3 (2f, 2f, 2f);
		Host.RegisterResource ("UI/Window", prefab);
		Host.Load (panel);

		GameObject ui = UISetLib.Getinstatnce ().LoadUI ("UI/Window");
		Assert.Same (panel.transform, ui.transform.parent);
		Assert.Equal (new Vector3 (10f, 20f, 0f), ui.transform.localPosition);
		Assert.Equal (new Vector3 (2f, 2f, 2f), ui.transform.localScale);
	}

	internal static void Swipe (GameObject target, float dx, float dy)
	{
		Host.Press (target, new Vector2 (300f, 300f));
		Host.Release (target, new Vector2 (300f + dx, 300f + dy));
		Frames (1);
	}

	internal static KonamiCommand BuildKonami ()
	{
		KonamiCommand konami = Make ("Secret", null).AddComponent<KonamiCommand> ();
		konami.gameObject.AddComponent<SimpleToggle> ();
		konami.defaultDistance = 50f;
		Host.Load (konami.gameObject);
		return konami;
	}

	static readonly float[][] konamiSwipes = {
		new[] { 0f, 100f }, new[] { 0f, 100f }, new[] { 0f, -100f }, new[] { 0f, -100f },
		new[] { -100f, 0f }, new[] { 100f, 0f }, new[] { -100f, 0f }, new[] { 100f, 0f }
	};

	[Fact]
	public void Job20_SecretSwipe ()
	{
		KonamiCommand konami = BuildKonami ();
		foreach (float[] swipe in konamiSwipes) {
			Assert.False (konami.simpleToggle.isChecked);
			Swipe (konami.gameObject, swipe [0], swipe [1]);
		}
		Assert.True (konami.simpleToggle.isChecked);
	}

	[Fact]
	public void Job21_DebugMenu ()
	{
		MainScene scene = new MainScene ();
		RenderSettings.fogStartDistance = 50f;
		GameObject menu = Make ("DebugMenu", null);
		DebugMenuAction debug = menu.AddComponent<DebugMenuAction> ();
		foreach (System.Reflection.FieldInfo f in typeof(DebugMenuAction).GetFields ()) {
			if (f.FieldType == typeof(UIToggle) || f.FieldType == typeof(UISlider) || f.FieldType == typeof(UILabel)) {
				f.SetValue (debug, typeof(GameObject).GetMethod ("AddComponent").MakeGenericMethod (f.FieldType).Invoke (Make (f.Name, menu), null));
			}
		}
		DelayTransition cameraTransition = scene.tunaMoveManager.mainCamera;
		debug.mainCameraDelayTransition = cameraTransition;
		debug.mainCameraLookSpeedValue = cameraTransition;
		debug.contorollerLookSpeedValue = cameraTransition;
		debug.contorollerMoveSpeedValue = cameraTransition;
		debug.mainCameraFieldOfView = cameraTransition.GetComponent<Camera> ();
		debug.outputDebugPrintLabel = menu.AddComponent<OutputDebugPrintLabel> ();
		debug.targetRotateSpeedValue = menu.AddComponent<RotateAround> ();
		debug.targetRotateSpeedValue.aroundTarget = menu;
		debug.tunatypeDebugValueRange = menu.AddComponent<ValueRange> ();
		debug.tunatypeCharactorStatus = scene.charactorStatus;
		debug.tunatypeCountObject = scene.constTuna;
		debug.tunaMoveManager = scene.tunaMoveManager;
		GameObject subCamera = Make ("SubCamera", menu);
		subCamera.tag = "SubCamera";
		scene.roots.Add (menu);
		scene.Load ();
		Frames (2);

		Assert.Equal (0.25f, debug.fogStartDistanceSlider.value);
		Assert.Equal (17, debug.tunatypeDebugValueRange.max);
		Assert.Equal ("0", debug.charactorStatusMoneyValue.text);
		Assert.Equal ("1.50000", debug.charactorStatusWeightValue.text);
		Assert.Equal ("1(0)", debug.charactorStatusRareValue.text);

		UIProgressBar.current = debug.mainCameraFieldOfViewSlider;
		UIProgressBar.current.value = 0.5f;
		debug.SliderMainCameraFieldOfView ();
		Assert.Equal (65f, debug.mainCameraFieldOfView.fieldOfView);
		Assert.Equal ("65.000", debug.mainCameraFieldOfViewLabel.text);
		UIToggle.current = debug.toggleSubCamera;
		UIToggle.current.value = false;
		debug.ToggleSubCamera ();
		Assert.False (subCamera.activeSelf);
		UIToggle.current.value = true;
		debug.ToggleFog ();
		Assert.True (RenderSettings.fog);

		debug.UpdateCharactorStatusMoneyPlus ();
		debug.UpdateCharactorStatusWeightPlusTen ();
		debug.UpdateCharactorStatusRarePlusTen ();
		debug.DoEvolutionForce ();
		debug.TunaDiscoveryAll ();
		Frames (1);
		Assert.Equal ("10,000円", scene.moneyLabel.text);
		Assert.Equal ("11.5", scene.weightLabel.text);
		Assert.Equal (10, scene.charactorStatus.GetRareValue ());
		Assert.Equal ("Chara_003", scene.nameLabel.text);
		Assert.True (scene.charactorStatus.GetTunaSetting (ConstTuna.TunaType.Chara_021).GetDiscovery ());

		debug.tunatypeDebugValueRange.value = 17;
		debug.ChangeTunaType ();
		Frames (1);
		Assert.Equal ("Chara_021", scene.nameLabel.text);
		debug.ChangeTunaMoveLove ();
		Assert.Equal (TunaMoveManager.mode.Love, scene.tunaMoveManager.modeType);
	}

	[Fact]
	public void Job22_DebugOverlay ()
	{
		OutputDebugPrintLabel overlay = Make ("Overlay", null).AddComponent<OutputDebugPrintLabel> ();
		overlay.gameObject.tag = "DebugPrint";
		overlay.IsEnable = true;
		overlay.ShowFPS = true;
		Host.Load (overlay.gameObject);
		SendDebug.Message ("Hunger", "0.4");
		SendDebug.Message ("Hunger", "0.5");
		SendDebug.Message (new string[] { "Mood", "0.3" });
		Frames (1);
		string drawn = Assert.Single (Host.labels);
		Assert.Contains ("[Hunger]\t0.5\n", drawn);
		Assert.DoesNotContain ("0.4", drawn);
		Assert.Contains ("[Mood]\t0.3\n", drawn);
		Assert.Contains ("[FPS]\t1.0\n", drawn);
	}

	[Fact]
	public void Job23_ParticlesByDistance ()
	{
		GameObject cameraObject = Make ("MainCamera", null, 0f, 0f, -5f);
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera> ();
		GameObject emitter = Make ("Emitter", null);
		ParticleSystem system = emitter.AddComponent<ParticleSystem> ();
		EnableParticleSystemWithDistance near = emitter.AddComponent<EnableParticleSystemWithDistance> ();
		near.distance = 10f;
		GameObject sparks = Make ("Sparks", null);
		ParticleSystem sparkSystem = sparks.AddComponent<ParticleSystem> ();
		sparkSystem.maxParticles = 2;
		ToggleParticleSystemWithDistance hider = sparks.AddComponent<ToggleParticleSystemWithDistance> ();
		hider.toggleTarget = ToggleParticleSystemWithDistance.ParticleTarget.Particles;
		hider.distance = 10f;
		ParticleSystem.Particle[] alive = new ParticleSystem.Particle[2];
		for (int i = 0; i < 2; i++) {
			alive [i].lifetime = 1f;
			alive [i].color = new Color32 (255, 255, 255, 200);
		}
		sparkSystem.SetParticles (alive, 2);
		Host.Load (cameraObject, emitter, sparks);
		Frames (1);
		Assert.True (system.isPlaying);
		Frames (1);
		ParticleSystem.Particle[] shown = new ParticleSystem.Particle[2];
		sparkSystem.GetParticles (shown);
		Assert.Equal (0, shown [0].color.a);

		cameraObject.transform.position = new Vector3 (0f, 0f, -20f);
		Frames (1);
		Assert.True (system.isStopped);
		sparkSystem.GetParticles (shown);
		Assert.Equal (200, shown [0].color.a);
		Assert.Equal (200, shown [1].color.a);
	}
}
