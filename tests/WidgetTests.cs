// UI widgets, cameras and followers, animation and scenery, developer switches and helpers, in
// small scenes built with the example's helpers or in its own scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Example;
using RootMotion;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using B = Example.Build;

/// <summary>
/// Each test builds its objects through Scene, Level or its own setup, advances the engine by
/// frames or seconds, then asserts on positions, scales, texts, prefs or the log text. Several
/// tests write static fields such as isGameStart, isAlertActived, selectedLevel and Warning.logged
/// directly and leave them set, and the assertions depend on the values each test writes.
/// </summary>
public class WidgetTests
{
	// A fresh engine where every scene load builds the given objects.
	static void Scene(Action build)
	{
		Game.Fresh();
		// The handler is never unsubscribed here, so every later load in the same test, such as
		// the load of "U" in the scene-keeper test, runs build again.
		SceneManager.sceneLoaded += (s, m) => build();
		Application.LoadLevel("T");
		Engine.Frame();
	}

	static void Near(Vector3 expected, Vector3 actual, float within = .01f)
	{
		// Compares the distance between the vectors, not each component: with the default .01, an
		// error of (.006, .006, .006) has length about .0104 and fails. The message shows both
		// vectors.
		Assert.True((expected - actual).magnitude < within, expected + " vs " + actual);
	}

	static void Level()
	{
		Game.Fresh();
		PlayerPrefs.SetString("SOUND", "ON");
		Application.LoadLevel("level2");
		Engine.Frames(3);
	}

	// The mouse at (x, 384) with the left button down or up, for one frame.
	static void Mouse(float x, bool down)
	{
		Input.mousePosition = new Vector3(x, 384f, 0f);
		Input.SetMouseButton(0, down);
		Engine.Frame();
	}

	/// <summary>
	/// Counts occurrences by splitting the log on the text. Two clicks split it into three parts
	/// and give 2, and a log with none gives one part and 0. The count covers the whole log, not
	/// just the latest actions.
	/// </summary>
	static int Clicks() { return Game.Log.Split("PlayOneShot click").Length - 1; }

	static AkButtonResponder Responder()
	{
		// Stays null until the scene load runs the lambda, which is why the caller only reads it
		// after Scene returns.
		AkButtonResponder button = null;
		Scene(() =>
		{
			ButtonHandler handler = B.Add<ButtonHandler>(B.Obj("ButtonHandler"));
			B.Sound(handler.gameObject, "button");
			handler.buttonSound = new AudioClip("click", .2f);
			button = B.MouseButton<AkButtonResponder>("Button", B.Canvas());
			button.heldTexture = B.Blank<Texture>("held");
		});
		Engine.Frame();
		return button;
	}

	[Fact]
	public void MouseButtonShrinksWhileHeldAndClicksOnlyWhenReleasedInside()
	{
		AkButtonResponder button = Responder();
		RawImage image = button.GetComponent<RawImage>();
		Texture up = image.texture;
		// Pressing at 512 swaps in the held texture and shrinks the button to .8. Releasing at 580
		// counts as inside, restores both and logs one click.
		Mouse(512f, true);
		Engine.Seconds(.2f);
		Assert.Equal("held", image.texture.name);
		Assert.Equal(.8f, button.transform.localScale.x, 3);
		Mouse(580f, false);
		Engine.Seconds(.2f);
		Assert.Same(up, image.texture);
		Assert.Equal(1f, button.transform.localScale.x, 3);
		Assert.Equal(1, Clicks());

		// Dragging to 600 before release leaves the button without a click, but it still restores
		// texture and scale. A press and release at 100 never starts on the button. Together with
		// the release at 580, this puts the button's right edge between 580 and 600 on the
		// 1024-wide screen.
		Mouse(512f, true);
		Mouse(600f, true);
		Mouse(600f, false);
		Engine.Seconds(.2f);
		Assert.Same(up, image.texture);
		Assert.Equal(1f, button.transform.localScale.x, 3);
		Mouse(100f, true);
		Mouse(100f, false);
		Assert.Equal(1, Clicks());
		Game.NoErrors();
	}

	[Fact]
	public void MouseButtonDoesNotShrinkWhileAnAlertIsUp()
	{
		AkButtonResponder button = Responder();
		// With the static alert flag raised, the held texture still appears but the scale stays at
		// 1. This test leaves the flag set.
		Effects.isAlertActived = 1;
		Mouse(512f, true);
		Engine.Seconds(.2f);
		Assert.Equal("held", button.GetComponent<RawImage>().texture.name);
		Assert.Equal(1f, button.transform.localScale.x, 3);
	}

	[Fact]
	public void ButtonEffectScalesOnPointerDownAndBackOnUpOrClick()
	{
		ButtonEffect zoomOut = null, zoomIn = null;
		Scene(() =>
		{
			RectTransform canvas = B.Canvas();
			zoomOut = B.Add<ButtonEffect>(B.Rect("Out", canvas).gameObject);
			zoomIn = B.Add<ButtonEffect>(B.Rect("In", canvas).gameObject);
			zoomIn.zoomType = ButtonEffect.ZoomType.zoomIn;
		});
		Engine.Frame();
		// A zoomOut effect shrinks to .9 and a zoomIn effect grows to 1.2. Pointer up and pointer
		// click each bring the scale back to one.
		zoomOut.OnPointerDown(null);
		zoomIn.OnPointerDown(null);
		Engine.Seconds(.2f);
		Assert.Equal(.9f, zoomOut.transform.localScale.x, 3);
		Assert.Equal(1.2f, zoomIn.transform.localScale.y, 3);
		zoomOut.OnPointerUp(null);
		zoomIn.OnPointerClick(null);
		Engine.Seconds(.2f);
		Near(Vector3.one, zoomOut.transform.localScale);
		Near(Vector3.one, zoomIn.transform.localScale);
		zoomOut.OnPointerDown(null);
		Engine.Seconds(.2f);
		zoomOut.OnPointerUp(null);
		Engine.Frame();
		// Toggling the object off and on after a press and release must not stop the effect: a
		// press after reactivation still reaches .9.
		zoomOut.gameObject.SetActive(false);
		zoomOut.gameObject.SetActive(true);
		Engine.Seconds(.2f);
		zoomOut.OnPointerDown(null);
		Engine.Seconds(.2f);
		Assert.Equal(.9f, zoomOut.transform.localScale.x, 3);
	}

	// Reference 2048x768 on the 1024x768 screen: a child above the centre and one below right.
	[Theory]
	[InlineData(UiScaleMode.MatchWidth, 0f, 325f, 200f, -325f, .5f, .5f)]
	[InlineData(UiScaleMode.MatchHeight, 0f, 300f, 175f, -300f, 1f, 1f)]
	[InlineData(UiScaleMode.Stretch, 0f, 300f, 200f, -300f, .5f, 1f)]
	public void CanvasScalerFitsChildrenToTheScreenByMode(UiScaleMode mode, float topX, float topY, float rightX, float rightY, float scaleX, float scaleY)
	{
		RectTransform top = null, right = null;
		Scene(() =>
		{
			RectTransform canvas = B.Canvas();
			top = B.Rect("Top", canvas, 0f, 300f, 100f, 100f);
			right = B.Rect("Right", canvas, 400f, -300f, 100f, 100f);
			AkCanvasScaler scaler = B.Add<AkCanvasScaler>(canvas.gameObject);
			scaler.UI_SCALE_MODE = mode;
			scaler.referenceResolution = new Vector2(2048f, 768f);
		});
		Near(new Vector3(topX, topY, 0f), top.localPosition);
		Near(new Vector3(rightX, rightY, 0f), right.localPosition);
		Near(new Vector3(scaleX, scaleY, 1f), right.localScale);
	}

	[Fact]
	public void BackgroundsScrollByEffectTypeOnlyWhileTheGameRuns()
	{
		List<RawImage> images = new List<RawImage>();
		Scene(() =>
		{
			RectTransform canvas = B.Canvas();
			// One image per EffectType in the order Enum.GetValues returns them, so images[i]
			// pairs with the i-th value and with dx[i] and dy[i] below.
			foreach (ImageScroll.EffectType type in Enum.GetValues(typeof(ImageScroll.EffectType)))
			{
				images.Add(B.Raw(type.ToString(), canvas));
				B.Add<ImageScroll>(images.Last().gameObject).effectType = type;
			}
		});
		// A full second before isGameStart is set must leave every uvRect offset at zero.
		Engine.Seconds(1f);
		Assert.All(images, image => Assert.True(image.uvRect.x == 0f && image.uvRect.y == 0f));
		GamePlayUIManager.isGameStart = true;
		Engine.Seconds(1f);
		// After one running second, each offset times 60 is -1, 0 or 1, giving the direction of
		// each type in enum order. The loop checks exactly six types: a seventh would go
		// unchecked, and fewer would throw on images[i].
		int[] dx = { 0, 0, -1, 1, -1, 1 }, dy = { -1, 1, 0, 0, -1, 1 };
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(dx[i], images[i].uvRect.x * 60f, 2);
			Assert.Equal(dy[i], images[i].uvRect.y * 60f, 2);
		}
	}

	[Fact]
	public void SliderSavesItsFirstRunValueAndKeepsTheSetOneAcrossScenes()
	{
		Game.Start();
		// On first run the slider stores .5 under accelVal. The value .8 set on the Sound screen
		// is saved by the time BackToPlay is clicked, then read back into the slider and
		// UiSlider.sliderValue after FirstScene is reloaded.
		Assert.Equal(.5f, PlayerPrefs.GetFloat("accelVal"));
		Game.Run("click Sound");
		Game.Named("AccelSlider").GetComponent<Slider>().value = .8f;
		Game.Run("frames 1", "click BackToPlay");
		Assert.Equal(.8f, PlayerPrefs.GetFloat("accelVal"));
		Application.LoadLevel("FirstScene");
		Game.Run("frames 2", "click Sound");
		Assert.Equal(.8f, Game.Named("AccelSlider").GetComponent<Slider>().value);
		Assert.Equal(.8f, UiSlider.sliderValue);
		Game.NoErrors();
	}

	[Fact]
	public void FlipTextZoomsInThenOutAndEndsHidden()
	{
		Scene(() =>
		{
			RectTransform prefab = B.Rect("FlipTextPrefab", null);
			B.Label("FlipLabel", prefab);
			// The FlipText is given the prefab's transform through Engine.Prefab, and the spawned
			// copy's label is the one found by name below.
			B.Add<FlipText>(B.Obj("FlipText")).flipTextPrefab = Engine.Prefab(prefab.gameObject).transform;
		});
		Engine.Frame();
		FlipText.instance.instantiateFlipText("2x Flip");
		GameObject label = Game.Named("FlipLabel");
		Assert.Equal("2x Flip", label.GetComponent<Text>().text);
		// The label starts at scale 0, reaches 1.5 after .5 s, and after 1.05 s in all is back at
		// 0 and inactive.
		Near(Vector3.zero, label.transform.localScale);
		Engine.Seconds(.5f);
		Near(Vector3.one * 1.5f, label.transform.localScale);
		Assert.True(label.activeSelf);
		Engine.Seconds(.55f);
		Near(Vector3.zero, label.transform.localScale);
		Assert.False(label.activeSelf);
		Game.NoErrors();
	}

	[Fact]
	public void LevelCompletedTypesTheHeadingCountsTheScoreAndShowsAtMostThreeStars()
	{
		Level();
		Transform win = GamePlayUIManager.instance.gameWinMenu;
		LevelCompleted completed = win.GetComponent<LevelCompleted>();
		// The score is set before the menu opens, so setScore counts toward 120.
		GamePlayUIManager.score = 120;
		win.gameObject.SetActive(true);
		completed.setString("You Won !", "Well done");
		completed.setScore();
		completed.setStars(5);
		// The heading types in letter by letter ("Y" right after setString), and the score counts
		// up from 0 to 50 after one frame and to 120 within two seconds.
		Assert.Equal("Y", completed.headingLabel.text);
		Assert.Equal("0", completed.levelScore.text);
		Engine.Frame();
		Assert.Equal("50", completed.levelScore.text);
		Engine.Seconds(2f);
		Assert.Equal("You Won !", completed.headingLabel.text);
		Assert.Equal("120", completed.levelScore.text);
		Assert.Equal("Well done", completed.descriptionLabel.text);
		// setStars(5) asks for five, but the star sound plays three times, so the request is
		// capped at three.
		Assert.All(completed.filledStarsArray, star => Assert.True(star.gameObject.activeSelf));
		Assert.Equal(3, SoundManger.instance.starsSound.playCount);
		Game.NoErrors();
	}

	[Fact]
	public void LevelCameraSunAndBikeAnchorFollowTheRidingBike()
	{
		Level();
		// Touches the ground, then holds Right for three seconds so the bike moves past x = 5.
		Game.Run("touch Ground", "press Right", "wait 3");
		Transform body = BikeController.instance.body.transform, anchor = BikePos.instance.transform;
		Assert.True(body.position.x > 5f);
		// The anchor sits 6 units ahead of the body in x at a fixed yaw of 35 degrees, and the sun
		// stays at a fixed offset from the body.
		Near(body.position + new Vector3(6f, 0f, 0f), anchor.position);
		Assert.Equal(35f, anchor.eulerAngles.y, 2);
		Near(body.position + new Vector3(.54f, -1.5f, 0f), Game.Named("Sun").transform.position);
		Transform cam = Camera.main.transform;
		// The horizontal part of this offset is 10 units long along the 35-degree heading: 10·sin
		// 35 ≈ 5.736 and 10·cos 35 ≈ 8.192. So the camera sits 10 behind the anchor and 5 above
		// it, facing the anchor, within .1.
		Near(anchor.position + new Vector3(-5.736f, 5f, -8.192f), cam.position, .1f);
		Near((anchor.position - cam.position).normalized, cam.forward);
		Game.NoErrors();
	}

	[Fact]
	public void SmoothFollowDampsHeightAndTurnAndStaysWithoutTarget()
	{
		SmoothFollow follow = null;
		Transform target = null;
		Scene(() =>
		{
			target = B.Obj("Target").transform;
			target.eulerAngles = new Vector3(0f, 90f, 0f);
			follow = B.MainCamera().gameObject.AddComponent<SmoothFollow>();
		});
		Engine.Frame();
		// Without a target the camera stays at (0, 0, -10), but the field of view is still set to
		// 35.
		Near(new Vector3(0f, 0f, -10f), follow.transform.position);
		Assert.Equal(35f, Camera.main.fieldOfView);
		follow.target = target;
		Engine.Frame();
		// The expected values assume a frame of 1/60 s. One frame turns 3/60 of the 90-degree gap,
		// which is 4.5 degrees, and climbs 2/60 of the height of 5, about .167, while keeping a
		// distance of 10.
		double turn = 90 * 3 / 60.0 * Math.PI / 180;
		Near(new Vector3(-10f * (float)Math.Sin(turn), 5f * 2f / 60f, -10f * (float)Math.Cos(turn)), follow.transform.position);
		Engine.Seconds(5f);
		// After five seconds the camera has nearly settled 10 behind a target facing +x and 5
		// above it, hence the looser .05 tolerance.
		Near(new Vector3(-10f, 5f, 0f), follow.transform.position, .05f);
		Near((target.position - follow.transform.position).normalized, follow.transform.forward);
	}

	[Fact]
	public void FollowersKeepTheirOffsetsAndFallBackWithoutTarget()
	{
		Transform target = null;
		FollowBodyInReplay body = null;
		FollowOpponentPosition opponent = null;
		PlayerVehicle vehicle = null;
		BikePos anchor = null;
		Transform follower = null;
		Scene(() =>
		{
			target = B.Obj("Target", null, 1f, 2f, 3f).transform;
			target.localEulerAngles = new Vector3(0f, 30f, 0f);
			body = B.Add<FollowBodyInReplay>(B.Obj("Body"));
			body.followRotation = true;
			opponent = B.Add<FollowOpponentPosition>(B.Obj("Opponent"));
			vehicle = B.Add<PlayerVehicle>(B.Obj("Vehicle"));
			anchor = B.Add<BikePos>(B.Obj("BikePos"));
			follower = B.Add<FollowTarget>(B.Obj("Follower")).transform;
			// FollowTarget gets no field here. It is linked only through the static
			// RecordHelper.target, which is set in the same chain.
			body.target = opponent.target = vehicle.target = anchor.bike = RecordHelper.target = target;
		});
		Engine.Frame();
		// The target is at (1, 2, 3) with a yaw of 30. Body and opponent go to (0, 3.7, 4),
		// vehicle and follower go to the target, and the anchor sits 6 ahead in x.
		Near(new Vector3(0f, 3.7f, 4f), body.transform.position);
		Near(new Vector3(0f, 3.7f, 4f), opponent.transform.position);
		Near(target.position, vehicle.transform.position);
		Near(target.position, follower.position);
		Near(new Vector3(7f, 2f, 3f), anchor.transform.position);
		// Yaws in order: body, vehicle and follower take the target's 30, the opponent stays at 0,
		// and the anchor keeps its fixed 35.
		Assert.Equal(new[] { 30f, 0f, 30f, 30f, 35f }, new[] { body.transform, opponent.transform, vehicle.transform, follower, anchor.transform }.Select(t => (float)Math.Round(t.eulerAngles.y, 3)));
		// Once the targets are cleared, body and opponent return to the origin and the vehicle
		// parks at -500 on each axis. The follower and the anchor keep their last positions even
		// though the target moves to (9, 9, 9).
		body.target = opponent.target = vehicle.target = anchor.bike = RecordHelper.target = null;
		target.position = Vector3.one * 9f;
		Engine.Frame();
		Near(Vector3.zero, body.transform.position);
		Near(Vector3.zero, opponent.transform.position);
		Near(new Vector3(-500f, -500f, -500f), vehicle.transform.position);
		Near(new Vector3(1f, 2f, 3f), follower.position);
		Near(new Vector3(7f, 2f, 3f), anchor.transform.position);
		Game.NoErrors();
	}

	static AnimationState State(Component c, string name) { return c.GetComponent<Animation>()[name]; }

	/// <summary>
	/// Without clip names the rider gets RIDING, LEFT and RIGHT. The Animation with its clips is
	/// added before T, so T joins an object that already has them.
	/// </summary>
	static T Rider<T>(string name, params string[] clips) where T : Component
	{
		GameObject rider = B.Obj(name);
		B.Animation(rider, clips.Length > 0 ? clips : new[] { "RIDING", "LEFT", "RIGHT" });
		return rider.AddComponent<T>();
	}

	[Fact]
	public void AnimationHandlersSetTheirStatesAndPoseTheLeanFromTheirInput()
	{
		PlayerAnimationHandler player = null;
		ReplayPlayerAnimationHandler replay = null;
		OpponentAnimationHandler opponent = null;
		AnimationHandling handling = null, plain = null;
		AnimationTesting testing = null;
		Buldozer dozer = null;
		Scene(() =>
		{
			GameObject bike = B.Obj("Bike");
			// Provides BikeController.instance, which is given an inputXValue later in this test.
			B.Add<BikeController>(bike).body = B.Add<Rigidbody>(B.Obj("body", bike.transform));
			player = Rider<PlayerAnimationHandler>("Player", "RIDING", "LEFT", "RIGHT", "STANDING");
			replay = Rider<ReplayPlayerAnimationHandler>("Replay");
			opponent = Rider<OpponentAnimationHandler>("Opponent");
			foreach (AnimationHandler h in new AnimationHandler[] { player, replay, opponent }) h.leftRightAnimation = true;
			handling = Rider<AnimationHandling>("Handling");
			handling.leftRightAnimation = true;
			plain = Rider<AnimationHandling>("Plain", "RIDING");
			testing = Rider<AnimationTesting>("Testing", "RIDING", "LEFT", "RIGHT", "Take 001");
			dozer = Rider<Buldozer>("Dozer", "Buldozer");
		});
		GamePlayUIManager.selectedLevel = 1;
		// The player starts in STANDING. Its lean states, and those of replay and opponent, sit on
		// layer 11, are additive, and in the cases shown use ClampForever and a weight of 10.
		Assert.Equal("STANDING", player.anim.playing);
		Assert.Equal(new[] { 11, 11, 11 }, new[] { player.leanLeft.layer, replay.leanRight.layer, opponent.leanLeft.layer });
		Assert.Equal(AnimationBlendMode.Additive, player.leanRight.blendMode);
		Assert.Equal(WrapMode.ClampForever, opponent.leanRight.wrapMode);
		Assert.Equal(10f, replay.leanLeft.weight);
		Assert.Equal(WrapMode.Loop, State(player, "RIDING").wrapMode);
		player.inputSteer = .5f;
		replay.ridingAnimationValues = .7f;
		replay.leanFrontBackValues = opponent.leanFrontBackValues = .3f;
		BikeController.instance.inputXValue = 1f;
		Input.SetAxis("Horizontal", .2f);
		Engine.Frame();
		Assert.Equal("RIDING", player.anim.playing);
		// After one frame, a steer of .5 gives RIDING a speed of .5 and puts the leans at -.5 left
		// and +.5 right. Replay takes its speed from ridingAnimationValues (.7) and its leans from
		// leanFrontBackValues (±.3).
		Assert.Equal(new[] { .5f, -.5f, .5f }, new[] { State(player, "RIDING").speed, player.leanLeft.normalizedTime, player.leanRight.normalizedTime });
		Assert.Equal(new[] { .7f, -.3f, .3f }, new[] { State(replay, "RIDING").speed, replay.leanLeft.normalizedTime, replay.leanRight.normalizedTime });
		// The opponent's RIDING speed stays at 0 until OnDeactiveHelpScreen raises it to 1, and
		// StopAnimation sets it back to 0.
		Assert.Equal(new[] { 0f, -.3f, .3f }, new[] { State(opponent, "RIDING").speed, opponent.leanLeft.normalizedTime, opponent.leanRight.normalizedTime });
		GamePlayUIManager.OnDeactiveHelpScreen();
		Assert.Equal(1f, State(opponent, "RIDING").speed);
		opponent.StopAnimation();
		Assert.Equal(0f, State(opponent, "RIDING").speed);
		Assert.Equal("RIDING", handling.GetComponent<Animation>().playing);
		// AnimationHandling has the opposite signs: LEFT at +1.5 and RIGHT at -1.5, on layer 10.
		// AnimationTesting puts LEFT at +.3 and RIGHT at -.3 and leaves its extra "Take 001" clip
		// disabled.
		Assert.Equal(new[] { .5f, 1.5f, -1.5f, 10f }, new[] { State(handling, "RIDING").speed, State(handling, "LEFT").normalizedTime, State(handling, "RIGHT").normalizedTime, State(handling, "LEFT").layer });
		Assert.Equal("RIDING", plain.GetComponent<Animation>().playing);
		Assert.False(plain.leftRightAnimation);
		Assert.Equal("RIDING", testing.GetComponent<Animation>().playing);
		Assert.False(State(testing, "Take 001").enabled);
		Assert.Equal(new[] { .3f, -.3f, 1f, 10f }, new[] { State(testing, "LEFT").normalizedTime, State(testing, "RIGHT").normalizedTime, State(testing, "RIGHT").weight, State(testing, "RIGHT").layer }.Select(v => (float)Math.Round(v, 4)));
		Assert.Equal(3.2f, State(dozer, "Buldozer").speed);
		Game.NoErrors();
	}

	[Fact]
	public void SceneryFlashesBobsSpinsAndScrollsWaterAndTheRampEffectSetsItsMaterial()
	{
		Light light = null, light2 = null;
		Transform floater = null, tyre = null;
		Renderer water = null, bottom = null;
		ColorCorrectionRamp ramp = null, bare = null;
		Scene(() =>
		{
			light = B.Add<Light>(B.Obj("Light"));
			// Two FlashingLight types are looked up by name, one in GameManager's assembly and one
			// in LiveScript's. The second gets light2 through its field named a, set by
			// reflection.
			light.gameObject.AddComponent(typeof(GameManager).Assembly.GetType("FlashingLight"));
			Type flashing = typeof(LiveScript).Assembly.GetType("FlashingLight");
			flashing.GetField("a").SetValue(B.Obj("Flasher").AddComponent(flashing), light2 = B.Add<Light>(B.Obj("Light2")));
			floater = B.Add<Floater>(B.Obj("Floater", null, 0f, 1f)).transform;
			tyre = B.Obj("Tyre").transform;
			B.Add<TyreRotator>(tyre.gameObject).speed = 3;
			water = B.Add<MeshRenderer>(B.Obj("Water"));
			B.Add<RealisticWater>(water.gameObject);
			bottom = B.Add<MeshRenderer>(B.Obj("Bottom"));
			B.Add<RealisticWater_Bottom>(bottom.gameObject);
			ramp = B.MainCamera().gameObject.AddComponent<ColorCorrectionRamp>();
			ramp.shader = B.Blank<Shader>("ramp");
			ramp.textureRamp = B.Blank<Texture>("rampTexture");
			bare = B.Add<ColorCorrectionRamp>(B.Add<Camera>(B.Obj("Camera2")).gameObject);
		});
		Engine.Frame();
		// The camera whose ramp has no shader disables its effect, while the one with a shader
		// stays enabled.
		Assert.False(bare.enabled);
		Assert.True(ramp.enabled);
		int on = 0, on2 = 0;
		for (int i = 0; i < 300; i++)
		{
			Engine.Frame();
			on += light.enabled ? 1 : 0;
			on2 += light2.enabled ? 1 : 0;
		}
		// Over 300 frames, each light must be on in 240 to 295 of them, so it is mostly lit with
		// some frames dark.
		Assert.InRange(on, 240, 295);
		Assert.InRange(on2, 240, 295);
		Engine.Seconds(.5f);
		// The floater's height follows 1 + .5·sin(π·fixedTime). At 60 frames per second, about 302
		// frames plus .5 s gives fixedTime ≈ 5.53, so the sine is ≈ -.995 and y ≈ .50, below .6.
		Assert.Equal(1f + (float)Math.Sin(Time.fixedTime * Math.PI) * .5f, floater.position.y, 3);
		Assert.True(floater.position.y < .6f);
		float z = tyre.eulerAngles.z, spin = floater.eulerAngles.y;
		Engine.Frame();
		// The tyre turns 3 degrees on z each frame, and the floater spins 15 degrees per second on
		// y while staying upright. The +360 and % 360 absorb wrap-around.
		Assert.Equal(3f, (tyre.eulerAngles.z - z + 360f) % 360f, 2);
		Assert.Equal(15f * Time.deltaTime, (floater.eulerAngles.y - spin + 360f) % 360f, 2);
		Near(Vector3.up, floater.rotation * Vector3.up);
		foreach (string map in new[] { "_MainTex", "_BumpMap" })
		{
			// For both maps, water scrolls its y offset at .005 per fixed second, and the bottom
			// scrolls its x offset at .007 with a y tiling of 2.
			Assert.Equal(Time.fixedTime * .005f, water.material.GetTextureOffset(map).y, 5);
			Assert.Equal(Time.fixedTime * .007f, bottom.material.GetTextureOffset(map).x, 5);
			Assert.Equal(2f, bottom.material.GetTextureScale(map).y);
		}
		MethodInfo render = typeof(ColorCorrectionRamp).GetMethod("OnRenderImage", BindingFlags.NonPublic | BindingFlags.Instance);
		PropertyInfo material = typeof(ImageEffectBase).GetProperty("material", BindingFlags.NonPublic | BindingFlags.Instance);
		// OnRenderImage is non-public, so it is called by reflection with two null images. The
		// base class's non-public material property then holds the ramp texture under _RampTex
		// with HideAndDontSave.
		render.Invoke(ramp, new object[2]);
		Material used = (Material)material.GetValue(ramp);
		Assert.Same(ramp.textureRamp, used.GetTexture("_RampTex"));
		Assert.Equal(HideFlags.HideAndDontSave, used.hideFlags);
		ramp.enabled = false;
		// Disabling the effect destroys the material, so the Unity null check reads false, and the
		// next read of the property builds a new one.
		Assert.False(used);
		Assert.NotSame(used, material.GetValue(ramp));
		Game.NoErrors();
	}

	[Fact]
	public void ContactsSetContainerAnimatorsAndTheRampDropsOnlyOnTheFirst()
	{
		Animator down = null, rotate = null, up = null;
		Animation ramp = null;
		Scene(() =>
		{
			B.Collider(B.Obj("Bike"), false);
			down = B.Add<Animator>(B.Obj("Down"));
			B.Add<ContainerAnimation>(B.Collider(down.gameObject, false).gameObject);
			rotate = B.Add<Animator>(B.Obj("Rotate"));
			B.Add<ContainerRotateAnimationControl>(B.Collider(rotate.gameObject, false).gameObject);
			up = B.Add<Animator>(B.Obj("Container"));
			B.Add<ContainerRotateUp>(B.Collider(B.Obj("Lift"), false).gameObject).ContainerToRotate = up.gameObject;
			ramp = B.Animation(B.Obj("Ramp"), "RampDown");
			B.Add<RampDownAnimatorControl>(B.Collider(B.Obj("RampTrigger"), true).gameObject).rampDown = ramp.gameObject;
		});
		// Contact with the Bike sets IsDown, IsRotate and IsUp on the matching Animators, and the
		// trigger ramp plays RampDown.
		Game.Run("touch Down Bike", "touch Rotate Bike", "touch Lift Bike", "touch RampTrigger Bike");
		Assert.True(down.GetBool("IsDown"));
		Assert.True(rotate.GetBool("IsRotate"));
		Assert.True(up.GetBool("IsUp"));
		Assert.Equal("RampDown", ramp.playing);
		// After the clip is stopped, a second contact must not play it again, so only the first
		// contact drops the ramp.
		ramp.Stop("RampDown");
		Game.Run("touch RampTrigger Bike");
		Assert.False(ramp.isPlaying);
		Game.NoErrors();
	}

	[Fact]
	public void SceneKeepersLeaveOneMainParentAndOneLiveObjectAcrossLoads()
	{
		Scene(() =>
		{
			GameObject parent = B.Obj("Parent");
			B.Add<DonotDestroy>(parent);
			B.Add<Initializer>(B.Obj("Initializer")).mainParent = Engine.Prefab(parent);
			B.Add<LiveScript>(B.Obj("Live"));
			B.Add<temp>(B.Label("SceneName", B.Canvas()).gameObject);
		});
		Engine.Frame();
		// The built object is named Parent, yet after the first frame an object named MainParent
		// exists, and the label shows the scene name "T".
		GameObject first = Game.Named("MainParent");
		LiveScript live = Game.Find<LiveScript>();
		Assert.Equal("T", Game.Named("SceneName").GetComponent<Text>().text);
		Application.LoadLevel("U");
		Engine.Frames(2);
		// Loading "U" runs build again, but afterwards the first MainParent is gone, exactly one
		// DonotDestroy named MainParent remains, and the original LiveScript is the only one left.
		Assert.False(first);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<DonotDestroy>());
		Assert.Equal("MainParent", Game.Find<DonotDestroy>().name);
		Assert.Same(live, Assert.Single(UnityEngine.Object.FindObjectsOfType<LiveScript>()));
		Assert.Equal("U", Game.Named("SceneName").GetComponent<Text>().text);
		Game.NoErrors();
	}

	[Fact]
	public void IkTestsPinTheLimbsToTheirTargets()
	{
		Transform[] targets = new Transform[5], limbs = new Transform[5];
		FullBodyBipedIK ik = null;
		Animator animator = null;
		Scene(() =>
		{
			for (int i = 0; i < 5; i++)
			{
				// Targets sit at (i + 1, 2i, -i), so each has a distinct position. Index 0 is the
				// hips, which only the ragdoll and avatar use.
				targets[i] = B.Obj("Target" + i, null, i + 1f, 2f * i, -i).transform;
				limbs[i] = B.Obj("Limb" + i).transform;
			}
			ik = B.Add<FullBodyBipedIK>(B.Obj("Ik"));
			FullBipedIkTest ikTest = B.Add<FullBipedIkTest>(ik.gameObject);
			ikTest.ik = ik;
			RagdollTest ragdoll = B.Add<RagdollTest>(B.Obj("Ragdoll"));
			AnimatorTest avatar = B.Add<AnimatorTest>(B.Obj("Avatar"));
			avatar.thisAnimator = animator = B.Add<Animator>(avatar.gameObject);
			ragdoll.hips = limbs[0];
			ragdoll.rightHand = limbs[1];
			ragdoll.rightFoot = limbs[2];
			ragdoll.leftHand = limbs[3];
			ragdoll.leftFoot = limbs[4];
			ragdoll.hipsPos = avatar.hipsPos = targets[0];
			ragdoll.rightHandPos = ikTest.rightHandPos = avatar.rightHandPos = targets[1];
			ragdoll.rightFootPos = ikTest.rightFootPos = avatar.rightFootPos = targets[2];
			ragdoll.leftHandPos = ikTest.leftHandPos = avatar.leftHandPos = targets[3];
			ragdoll.leftFootPos = ikTest.leftFootPos = avatar.leftFootPos = targets[4];
		});
		Engine.Frame();
		for (int i = 0; i < 5; i++) Near(targets[i].position, limbs[i].position);
		FullBodyBipedIK.Target[] effectors = { ik.solver.rightHandEffector, ik.solver.rightFootEffector, ik.solver.leftHandEffector, ik.solver.leftFootEffector };
		AvatarIKGoal[] goals = { AvatarIKGoal.RightHand, AvatarIKGoal.RightFoot, AvatarIKGoal.LeftHand, AvatarIKGoal.LeftFoot };
		for (int i = 0; i < 4; i++)
		{
			// The effectors and IK goals skip the hips, so they pair with targets[i + 1], and
			// every goal must have a position weight of 1.
			Near(targets[i + 1].position, effectors[i].position);
			Near(targets[i + 1].position, animator.GetIKPosition(goals[i]));
			Assert.Equal(1f, animator.GetIKPositionWeight(goals[i]));
		}
		Game.NoErrors();
	}

	[Fact]
	public void DeveloperSwitchesClearPrefsThenUnlockLevelsAndBikes()
	{
		Game.Fresh();
		PlayerPrefs.SetInt("totalCoins", 7);
		// The switches are set on each scene load, before the first frame runs, and the first load
		// here comes from Host.Start rather than LoadLevel.
		SceneManager.sceneLoaded += (s, m) =>
		{
			ExtraFeatures switches = Game.Named("ExtraFeatures").GetComponent<ExtraFeatures>();
			switches.unlockAllLevels = switches.unlockVehicles = switches.deleteAllPrefs = true;
		};
		Host.Start();
		Engine.Frame();
		// The coins saved before start are cleared, yet the unlocks are still present afterwards.
		Assert.Equal(0, PlayerPrefs.GetInt("totalCoins"));
		// For each level 1 to 30, level i and MP_Level_i must add up to 2. Any split, such as 1
		// and 1, passes.
		for (int i = 1; i <= 30; i++) Assert.Equal(2, PlayerPrefs.GetInt("level" + i) + PlayerPrefs.GetInt("MP_Level_" + i));
		for (int i = 1; i <= 10; i++) Assert.Equal(1, PlayerPrefs.GetInt("BikeStatus_" + i));
		Game.NoErrors();
	}

	[Fact]
	public void HelpersRegisterLerpConvertAndPrintAsTheirCodeSays()
	{
		GameObject go = new GameObject("Ghost");
		GhostObject a = go.AddComponent<GhostObject>(), b = go.AddComponent<GhostObject>();
		GhostObject.GhostObjects.Clear();
		// Calling Init twice on a registers it once but keeps the later id "y", and b is added
		// after it.
		a.Init("x");
		a.Init("y");
		b.Init("z");
		Assert.Equal(new[] { a, b }, GhostObject.GhostObjects);
		Assert.Equal("y", a.ghostId);
		GhostTransform from = new GhostTransform(Vector3.zero, Vector3.one, new Vector3(0f, 350f, 0f), true);
		GhostTransform to = new GhostTransform(new Vector3(2f, 4f, 0f), Vector3.one * 3f, new Vector3(0f, 10f, 0f), false);
		GhostTransform half = new GhostTransform(from, to, .5f);
		Near(new Vector3(1f, 2f, 0f), half.position);
		Near(Vector3.one * 2f, half.scale);
		// The rotation is blended per component, not along the shortest path: (350 + 10) / 2 gives
		// 180, not 0.
		Near(new Vector3(0f, 180f, 0f), half.rotation);
		Assert.False(half.isEnabled);
		// The four values are joined with colons in constructor order.
		Assert.Equal("3:False:True:2", new DataStore(3, false, true, 2).ToString());
		foreach (Vector3 axis in new[] { Vector3.forward, -Vector3.forward })
			Near(Vector3.up, QuaTools.FromToAroundAxis(Vector3.right, Vector3.up, axis) * Vector3.right);
		Quaternion local = Quaternion.Euler(10f, 20f, 30f), rotation = Quaternion.Euler(0f, 45f, 0f);
		// Applying GetAxisConvert(local, rotation) to rotation must recover local, checked through
		// its forward and up vectors.
		Quaternion back = QuaTools.ConvertAxis(rotation, QuaTools.GetAxisConvert(local, rotation));
		Near(local * Vector3.forward, back * Vector3.forward);
		Near(local * Vector3.up, back * Vector3.up);
	}

	[Fact]
	public void WarningLogsOnlyTheFirstMessage()
	{
		Game.Fresh();
		List<string> logged = new List<string>();
		// Only "first" reaches a callback. Later messages are dropped while the static logged flag
		// stays set, including one given a null Transform.
		Warning.Log("first", message => logged.Add(message));
		Warning.Log("second", message => logged.Add(message));
		Warning.Log("third", (Transform)null);
		Assert.Equal(new[] { "first" }, logged);
		Assert.DoesNotContain("third", Game.Log);
		// Once the flag is cleared, a message with a null Transform goes to the game log with the
		// prefix "Warning: ".
		Warning.logged = false;
		Warning.Log("fourth", (Transform)null);
		Assert.Contains("Warning: fourth", Game.Log);
	}

	[Fact]
	public void MultiKeyDictionaryGrowsOnReadsButNotOnContainsKey()
	{
		MultiKeyDictionary<string, int, string> table = new MultiKeyDictionary<string, int, string>();
		// The two-key ContainsKey does not add an entry, but reading the indexer creates an empty
		// inner table for "a", after which the one-key ContainsKey is true.
		Assert.False(table.ContainsKey("a", 1));
		Assert.Empty(table);
		Assert.Empty(table["a"]);
		Assert.True(table.ContainsKey("a"));
		table["a"][1] = "one";
		Assert.True(table.ContainsKey("a", 1));
		Assert.False(table.ContainsKey("a", 2));
		Assert.Single(table);
	}
}
