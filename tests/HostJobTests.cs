/*
 * Drives the start's main scene through the engine host to check twelve jobs, one xUnit fact each.
 * Every test loads the scene through StartMainScene, then acts through host input (Press, Drag,
 * Release, Click, Tilt), SendMessage or direct script calls, and advances time with Frames, 0.1 s
 * a frame by default. It asserts on scene objects and on the output the host gathers in
 * Host.printed and Host.labels, plus AndroidJavaObject.calls. The base class resets the static
 * engine before each test, so counts over Host.printed cover only that test's run. Swipe and
 * konamiSwipes turn the secret-swipe job into press-release gestures on one area, one frame each.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 12 to 23 of shared/JOBS.md, on the start's main scene.</summary>
public class HostJobTests : EngineTest
{
	[Fact]
	public void Job12_Ads ()
	{
		StartMainScene ();
		Assert.NotNull (GameObject.Find ("AdBoard").renderer.material.mainTexture);
		Host.Click (GameObject.Find ("Ad"));
		Assert.Contains (Host.printed, line => line.StartsWith ("OpenURL: https://example.com/ad-"));

		TunaAd board = Find<TunaAd> ("TunaAd");
		DelayTransition look = board.mainCamera.GetComponent<DelayTransition> ();
		// The look target before the zoom is kept so the test can check that cancelClicked brings
		// it back.
		GameObject before = look.TargetRotate;
		// The first clicked call only zooms in: the look target becomes rotateTarget, the FOV
		// target 30 and the cancel button shows. Only the second call is expected to open the
		// board's link.
		board.clicked ();
		Assert.Same (board.rotateTarget, look.TargetRotate);
		Assert.Equal (30f, board.mainCamera.GetComponent<DelayFOV> ().FOV);
		Assert.True (board.canceler.activeSelf);
		board.clicked ();
		Assert.Contains ("OpenURL: https://example.com/board", Host.printed);
		board.cancelClicked ();
		Assert.Same (before, look.TargetRotate);
		Assert.Equal (60f, board.mainCamera.GetComponent<DelayFOV> ().FOV);
		Assert.False (board.canceler.activeSelf);
	}

	[Fact]
	public void Job13_ShareText ()
	{
		StartMainScene ();
		// Cleared so the last recorded call checked below comes from this Send rather than from
		// the scene's start.
		AndroidJavaObject.calls.Clear ();
		GameObject.Find ("Share").SendMessage ("Send", "I raised a fish");
		Assert.Contains ("android.content.Intent.setAction(android.intent.action.SEND)", AndroidJavaObject.calls);
		Assert.Contains ("android.content.Intent.setType(text/plain)", AndroidJavaObject.calls);
		Assert.Contains ("android.content.Intent.putExtra(android.intent.extra.TEXT, I raised a fish)", AndroidJavaObject.calls);
		// The activity start must come last, after the intent's action, type and text are set.
		Assert.Equal ("currentActivity.startActivity(android.content.Intent)", AndroidJavaObject.calls [AndroidJavaObject.calls.Count - 1]);
	}

	[Fact]
	public void Job14_CameraByHand ()
	{
		MainScene scene = StartMainScene ();
		GameObject area = GameObject.Find ("DragController");
		Transform pivot = GameObject.Find ("ControllerPivot").transform;
		Host.Press (area, new Vector2 (300f, 300f));
		Host.Drag (area, new Vector2 (350f, 300f));
		// A 50-pixel drag to the right is expected to turn the pivot to y 355, that is −5 degrees
		// written in the 0..360 range eulerAngles gives.
		Assert.InRange (pivot.eulerAngles.y, 354.9f, 355.1f);
		Host.Drag (area, new Vector2 (350f, 600f));
		// The second drag moves 300 pixels down from the first and is expected to tilt the pivot
		// to x 20.
		Assert.InRange (pivot.eulerAngles.x, 19.9f, 20.1f);

		Transform controller = GameObject.Find ("ControllerCamera").transform;
		// 120 frames of 0.1 s let the controller camera settle, so the turn measured next comes
		// from the tilt alone.
		Frames (120);
		float before = controller.eulerAngles.y;
		Host.Tilt (new Vector3 (0.5f, 0f, -1f));
		Frames (3);
		// Adding 360 before the modulo keeps the drop in y positive across the wrap at 0: before
		// 10 and after 350 gives (10 − 350 + 360) % 360 = 20.
		Assert.InRange ((before - controller.eulerAngles.y + 360f) % 360f, 15f, 25f);

		scene.tunaMoveManager.mainCamera.GetComponent<DelayFOV> ().SetFOV (30f);
		Frames (1);
		// With the default target of 60 seen in the ad test, 57 is a tenth of the way to 30 after
		// one frame of 0.1 s, so the camera is expected to ease rather than jump.
		Assert.InRange (scene.tunaMoveManager.mainCamera.camera.fieldOfView, 56.9f, 57.1f);
	}

	[Fact]
	public void Job15_FollowingAndOrbiting ()
	{
		StartMainScene ();
		RotateAround orbit = Find<RotateAround> ("RotateAround");
		Assert.InRange (orbit.speedMax, 20f, 40f);
		Assert.InRange (Vector3.Distance (orbit.transform.position, orbit.aroundTarget.transform.position), 11.99f, 12.01f);
		// The orbit must already sit 12 units from its target and on the negative x side right
		// after the start.
		Assert.True (orbit.transform.position.x < -0.1f);
		TeleportationAround jumper = Find<TeleportationAround> ("TeleportationAround");
		Vector3 offset = jumper.transform.position - jumper.AroundTarget.transform.position;
		Assert.True (Math.Abs (offset.x) <= 3f && Math.Abs (offset.y) <= 1f && Math.Abs (offset.z) <= 3f);
		Assert.InRange (GameObject.Find ("StaticTransition").transform.eulerAngles.y, 179.9f, 180.1f);

		GameObject area = GameObject.Find ("DragController");
		Host.Press (area, new Vector2 (300f, 300f));
		// A 900-pixel drag sends the controller camera toward the controller point. It must close
		// more than 0.5 units in one frame, face past y 180 after two frames and end within 0.5
		// units after 100 more.
		Host.Drag (area, new Vector2 (1200f, 300f));
		Transform controller = GameObject.Find ("ControllerCamera").transform;
		Vector3 point = GameObject.Find ("ControllerPoint").transform.position;
		float far = Vector3.Distance (point, controller.position);
		Frames (1);
		Assert.True (Vector3.Distance (point, controller.position) < far - 0.5f);
		Frames (1);
		Assert.True (controller.eulerAngles.y > 180f);
		Frames (100);
		Assert.True (Vector3.Distance (point, controller.position) < 0.5f);
	}

	[Fact]
	public void Job16_TapTarget ()
	{
		MainScene scene = StartMainScene ();
		GameObject area = GameObject.Find ("TapEnable");
		GameObject target = GameObject.Find ("TapTarget");
		Assert.False (target.collider.enabled);

		// A release alone, without a press on the area, must leave the target off.
		Host.Release (area, new Vector2 (100f, 100f));
		Assert.False (target.collider.enabled);
		Host.Press (area, new Vector2 (320f, 480f));
		Assert.True (target.collider.enabled);
		Assert.True (target.particleSystem.isPlaying);
		// The press turns the target on, plays its particles and places it 1 unit from the main
		// camera.
		Assert.InRange (Vector3.Distance (scene.tunaMoveManager.mainCamera.transform.position, target.transform.position), 0.999f, 1.001f);
	}

	[Fact]
	public void Job17_MenuWidgets ()
	{
		MainScene scene = StartMainScene ();
		UIButton help = scene.menuHelp.GetComponent<UIButton> ();
		scene.menuHelp.DoUnlock ();
		Assert.True (help.isEnabled);
		Assert.Equal (help.defaultColor, scene.menuHelp.GetComponent<UISprite> ().color);
		// A hunger value of 3 is expected to show the indicator at index 2, the third, with its
		// own colour, and to hide index 3.
		scene.charactorStatus.SetHungerDisplayValue (3);
		Frames (2);
		Assert.True (scene.hungerIndicator.indicators [2].activeSelf);
		Assert.False (scene.hungerIndicator.indicators [3].activeSelf);
		Assert.Equal (scene.hungerIndicator.SpriteColors [2], scene.hungerIndicator.indicators [2].GetComponent<UISprite> ().color);

		BlurEffect blur = scene.tunaMoveManager.mainCamera.GetComponent<BlurEffect> ();
		Assert.False (blur.enabled);
		GameObject.Find ("HelpToggle").SendMessage ("toggle");
		Frames (1);
		Assert.True (GameObject.Find ("HelpWindow").activeSelf);
		Assert.True (blur.enabled);

		Assert.Equal (0f, Find<UILabel> ("DefaultDisabled").color.a);
		FinishedNotify notify = Find<FinishedNotify> ("FinishedNotify");
		Assert.False (notify.collider.enabled);
		notify.SetColliderTrue ();
		Assert.True (notify.collider.enabled);
		Assert.True (GameObject.Find ("Panel").activeSelf);

		Find<ColliderSendMessage> ("ColliderSendMessage").SendOnClick ();
		Find<TestCode> ("Ad").Enable ();
		// The count covers all output since the reset, so the start must print no OpenURL line and
		// these two calls together exactly two.
		Assert.Equal (2, Host.printed.FindAll (line => line.StartsWith ("OpenURL")).Count);
		Find<SelectFoods> ("SelectFoods").Sushiotoko ();
		Assert.Contains ("Sushi", Host.printed);
	}

	[Fact]
	public void Job18_Pages ()
	{
		StartMainScene ();
		GameObject.Find ("HelpToggle").SendMessage ("toggle");
		Frames (1);
		PageSlider slider = Find<PageSlider> ("PageSlider");
		slider.PageNext ();
		Assert.True (slider.Pages [1].activeSelf);
		// Page 1 is expected to come in from one page width, 660, to the right, with the
		// left-to-right slide enabled.
		Assert.Equal (new Vector3 (660f, 0f, 0f), slider.Pages [1].transform.localPosition);
		Assert.True (slider.LeftToRight.enabled);
		slider.EndSlideAnimation ();
		Assert.False (slider.Pages [0].activeSelf);

		slider.PagePrev ();
		// Two steps back from page 1 pass page 0 and are expected to wrap to page 2, placed 660 to
		// the left.
		slider.PagePrev ();
		Assert.True (slider.Pages [2].activeSelf);
		Assert.Equal (new Vector3 (-660f, 0f, 0f), slider.Pages [2].transform.localPosition);
		Assert.True (slider.RightToLeft.enabled);
		slider.DisableColliderAll ();
		// Object.ToString gives name + " (" + type + ")", so the line matches a GameObject named
		// close; three such lines are expected, one per page.
		Assert.Equal (3, Host.printed.FindAll (line => line == "close (GameObject)").Count);

		GameObject.Find ("DebugMenuToggle").SendMessage ("active");
		Frames (2);
		DebugChangePage debugPages = Find<DebugChangePage> ("DebugChangePage");
		Assert.False (debugPages.pages [1].activeSelf);
		debugPages.OnChangePage5 ();
		// Only the fifth of the five debug pages may stay active.
		Assert.Equal (new[] { false, false, false, false, true }, Array.ConvertAll (debugPages.pages, page => page.activeSelf));
	}

	[Fact]
	public void Job19_UILoader ()
	{
		StartMainScene ();
		Transform panel = GameObject.Find ("Panel").transform;
		// Panel's scale of 0.5 makes the loader's result telling. If the prefab were parented
		// keeping its world scale of 2, as Transform.Reparent does, its local scale would become
		// 4. The asserts need the prefab's own local position and scale, (10, 20, 0) and 2, under
		// Panel.
		panel.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		GameObject prefab = Make ("Window", null, 10f, 20f, 0f);
		prefab.transform.localScale = new Vector3 (2f, 2f, 2f);
		Host.RegisterResource ("UI/Window", prefab);

		GameObject ui = UISetLib.Getinstatnce ().LoadUI ("UI/Window");
		Assert.Same (panel, ui.transform.parent);
		Assert.Equal (new Vector3 (10f, 20f, 0f), ui.transform.localPosition);
		Assert.Equal (new Vector3 (2f, 2f, 2f), ui.transform.localScale);
	}

	/// <summary>
	/// One gesture: press at (300, 300), release offset by dx and dy, then a frame so the scripts
	/// see it.
	/// </summary>
	internal static void Swipe (float dx, float dy)
	{
		GameObject area = GameObject.Find ("KonamiCommand");
		Host.Press (area, new Vector2 (300f, 300f));
		Host.Release (area, new Vector2 (300f + dx, 300f + dy));
		Frames (1);
	}

	/// <summary>
	/// Eight swipes of 100 pixels: two with y +100, two with y −100, then x −100, +100, −100, +100.
	/// </summary>
	internal static readonly float[][] konamiSwipes = {
		new[] { 0f, 100f }, new[] { 0f, 100f }, new[] { 0f, -100f }, new[] { 0f, -100f },
		new[] { -100f, 0f }, new[] { 100f, 0f }, new[] { -100f, 0f }, new[] { 100f, 0f }
	};

	[Fact]
	public void Job20_SecretSwipe ()
	{
		StartMainScene ();
		foreach (float[] swipe in konamiSwipes) {
			// The menu must be absent before every swipe, so it can only appear after the whole
			// sequence; the extra frame lets it show.
			Assert.Null (GameObject.Find ("DebugMenu"));
			Swipe (swipe [0], swipe [1]);
		}
		Frames (1);
		Assert.NotNull (GameObject.Find ("DebugMenu"));
	}

	[Fact]
	public void Job21_DebugMenu ()
	{
		// Set before the start so the debug menu reads 50 at load; the slider's 0.25 fits a 0..200
		// range.
		RenderSettings.fogStartDistance = 50f;
		MainScene scene = StartMainScene ();
		GameObject.Find ("DebugMenuToggle").SendMessage ("active");
		Frames (2);
		DebugMenuAction debug = Find<DebugMenuAction> ("DebugMenuAction");
		Assert.Equal (0.25f, debug.fogStartDistanceSlider.value);
		Assert.Equal ("50.00", debug.fogStartDistanceLabel.text);
		Assert.Equal ("0.00", debug.fogEndDistanceLabel.text);
		Assert.Equal ("1.00", debug.mainCameraLookSpeedLabel.text);
		Assert.Equal (17, debug.tunatypeDebugValueRange.max);
		Assert.Equal ("0", debug.charactorStatusMoneyValue.text);
		Assert.Equal ("1.50000", debug.charactorStatusWeightValue.text);
		Assert.Equal ("1(0)", debug.charactorStatusRareValue.text);

		debug.mainCameraFieldOfViewSlider.value = 0.5f;
		// A slider value of 0.5 is expected to set the main camera's field of view to 65 and its
		// label to three decimals.
		Assert.Equal (65f, debug.mainCameraFieldOfView.fieldOfView);
		Assert.Equal ("65.000", debug.mainCameraFieldOfViewLabel.text);
		debug.toggleSubCamera.value = false;
		Assert.Null (GameObject.Find ("SubCamera1"));
		Find<UIToggle> ("FogToggle").value = true;
		Assert.True (RenderSettings.fog);

		debug.UpdateCharactorStatusMoneyPlus ();
		debug.UpdateCharactorStatusWeightPlusTen ();
		debug.UpdateCharactorStatusRarePlusTen ();
		debug.DoEvolutionForce ();
		debug.TunaDiscoveryAll ();
		Frames (1);
		Assert.Equal ("10,000円", scene.moneyLabel.text);
		// The weight starts at 1.50000 per the label above, and adding ten gives 11.5.
		Assert.Equal ("11.5", scene.weightLabel.text);
		Assert.Equal (10, scene.charactorStatus.GetRareValue ());
		Assert.Equal ("Chara_003", scene.nameLabel.text);
		Assert.True (scene.charactorStatus.GetTunaSetting (ConstTuna.TunaType.Chara_021).GetDiscovery ());

		// 17 is the range's maximum asserted above and is expected to pick Chara_021.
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
		StartMainScene ();
		GameObject.Find ("DebugMenuToggle").SendMessage ("active");
		Frames (2);
		// Nothing is drawn until the overlay toggle is on.
		Assert.Empty (Host.labels);
		Find<UIToggle> ("OverlayToggle").value = true;
		SendDebug.Message ("Hunger", "0.4");
		SendDebug.Message ("Hunger", "0.5");
		SendDebug.Message (new string[] { "Mood", "0.3" });
		Frames (1);
		string drawn = Assert.Single (Host.labels);
		Assert.Contains ("[Hunger]\t0.5\n", drawn);
		// A repeated key keeps only its newest value, so 0.4 must be gone from the one label
		// drawn.
		Assert.DoesNotContain ("0.4", drawn);
		Assert.Contains ("[Mood]\t0.3\n", drawn);
		Assert.Contains ("[FPS]\t1.0\n", drawn);
	}

	[Fact]
	public void Job23_ParticlesByDistance ()
	{
		StartMainScene ();
		ParticleSystem near = Find<ParticleSystem> ("EnableParticleSystemWithDistance");
		ParticleSystem emitter = Find<ParticleSystem> ("ToggleParticleSystemWithDistance");
		ParticleSystem bubbles = Find<ParticleSystem> ("BubbleParticles");
		ParticleSystem.Particle[] shown = new ParticleSystem.Particle[3];
		bubbles.GetParticles (shown);
		Assert.True (near.isPlaying);
		Assert.True (emitter.isPlaying);
		Assert.Equal (255, shown [0].color.a);
		// At the orbit's start position the first bubble must be opaque and the second fully
		// transparent.
		Assert.Equal (0, shown [1].color.a);

		// Moving the orbiting object to (0, 0, 12) must stop both distance-driven systems and turn
		// the second and third bubbles opaque after a frame.
		GameObject.Find ("RotateAround").transform.position = new Vector3 (0f, 0f, 12f);
		Frames (1);
		bubbles.GetParticles (shown);
		Assert.True (near.isStopped);
		Assert.True (emitter.isStopped);
		Assert.Equal (255, shown [1].color.a);
		Assert.Equal (255, shown [2].color.a);

		bubbles.SetParticles (shown, 1);
		Frames (1);
		// After SetParticles with a count of 1, only one particle is left.
		Assert.Equal (1, bubbles.GetParticles (shown));
	}
}
