/*
 * Puts the game's effect scripts on new UI objects in a booted game whose save has reached stage
 * 16, advances the engine clock, and checks positions, scales, rotations, colours and alpha values
 * against fixed bounds. Put builds each object and applies its settings in one Engine.Build
 * callback. X reads a rect's x, and Output captures what a run writes to the console. Within a
 * test, stage commands, time-scale changes and random draws carry over from step to step, so the
 * steps must keep their order.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each effect put on an object as its comments say, in the loaded game, and run for some frames.</summary>
public class EffectTests : GameTest
{
	/// <summary>
	/// Each test starts from a save with stage 16 reached and spends 2.5 s of engine time booting
	/// before its body runs.
	/// </summary>
	public EffectTests() : base(16) { Loaded(); }

	/// <summary>
	/// The effect type is appended after the others, so companions such as Image, SpriteRenderer or
	/// MeshFilter come first in the type list given to Scenes.Ui. The setter runs in the same
	/// callback, right after GetComponent finds the effect, and may add child objects to it.
	/// </summary>
	static T Put<T>(Action<T> set = null, params Type[] others) where T : Component
	{
		T effect = null;
		Engine.Build(() =>
		{
			var go = Scenes.Ui(typeof(T).Name, null, others.Append(typeof(T)).ToArray());
			effect = go.GetComponent<T>();
			set?.Invoke(effect);
		});
		return effect;
	}

	/// <summary>
	/// Console.Out is swapped for a StringWriter and put back in finally, so a failing run still
	/// leaves later code the real console. The returned text lets a test count or forbid logged
	/// lines.
	/// </summary>
	static string Output(Action run)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { run(); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>
	/// The cast throws InvalidCastException unless the object was built with a RectTransform; in
	/// this stub anchoredPosition.x is just localPosition.x.
	/// </summary>
	static float X(Component c) => ((RectTransform)c.transform).anchoredPosition.x;

	[Fact]
	public void PanningEffectsMoveTheirRectAndComeBack()
	{
		var loop = Put<PanningLoop>();
		var building = Put<BuildingPanning2D>(b => b.diagonalVector = new Vector2(1, 0));
		var sweep = Put<PanningEffect>(p => { p.panLength = 50; p.panSpeed = 1; p.lerpPosition = 0.5f; }, typeof(Image));
		// Engine times add up, so the checks fall at 1 s, 3.05 s and 3.35 s after the build; by
		// the last one the loop is back at 0 and the building panel sits at -100.
		Engine.Run(1);
		// The last argument is a precision, so x is compared rounded to one decimal place.
		Assert.Equal(10, X(sweep), 1);
		Engine.Run(2.05f);
		Assert.InRange(X(loop), 10, 100);
		Assert.InRange(X(building), -99, 99);
		Engine.Run(0.3f);
		Assert.Equal(0, X(loop));
		Assert.Equal(-100, X(building));
	}

	[Fact]
	public void TranslateWithShadowSwingsTheModelAndShrinksTheShadowWithDistance()
	{
		// Model and shadow are made as child UI objects inside the setter, so they exist before
		// the effect's first frame. After 0.5 s the model has moved only along x, and the shadow
		// is scaled to between 80% and 99.9% of its size.
		var shadowed = Put<TranslateWithShadow>(t =>
		{
			t.range = 0.2f; t.speed = 2;
			t.model = (RectTransform)Scenes.Ui("Model", t.gameObject).transform;
			t.shadow = (RectTransform)Scenes.Ui("Shadow", t.gameObject).transform;
		});
		Engine.Run(0.5f);
		Assert.NotEqual(0, shadowed.model.anchoredPosition.x);
		Assert.Equal(0, shadowed.model.anchoredPosition.y);
		Assert.InRange(shadowed.shadow.localScale.x, 0.8f, 0.999f);
	}

	[Fact]
	public void VerticalRandomPanningStepsByItsSpeedAndStopsAfterGameOver()
	{
		var panel = Put<VerticalRandomPanningLoop>();
		float[] heights = EachFrame(300, () => ((RectTransform)panel.transform).anchoredPosition.y);
		Assert.Contains(heights, y => y != 0);
		// Skip(1).Zip pairs each height with the one before it, so 300 frames give 299 steps, and
		// every step must be exactly 0, 0.5 or 1.
		Assert.All(heights.Skip(1).Zip(heights, (y, before) => Math.Abs(y - before)), step => Assert.Contains(step, new[] { 0f, 0.5f, 1f }));
		"test".DispatchGlobalEvent("EVENT_GAMEOVER");
		// After the game-over event and 4 s more, a further second must leave the height
		// unchanged.
		Engine.Run(4);
		float stopped = ((RectTransform)panel.transform).anchoredPosition.y;
		Engine.Run(1);
		Assert.Equal(stopped, ((RectTransform)panel.transform).anchoredPosition.y);
	}

	[Fact]
	public void ColourTransitionsLerpOrStepThroughTheirPatterns()
	{
		// As Color, a 255 component becomes 1. After 0.5 s, the lerp from red to blue is accepted
		// with a blue value between 0.3 and 0.7.
		Color32 red = new Color32(255, 0, 0, 255), green = new Color32(0, 255, 0, 255), blue = new Color32(0, 0, 255, 255);
		var lerp = Put<ColorTransition>(c => c.colorPatterns = new[] { red, blue }, typeof(Image));
		var instant = Put<ColorTransition>(c => { c.colorPatterns = new[] { red, green, blue }; c.transitionSpeed = 0.5f; c.transitionType = ColorTransition.TransitionType.INSTANT; }, typeof(Image));
		var sprite = Put<ColorTransitionSprite>(c => { c.colorPatterns = new[] { red, blue }; c.colorType = ColorTransitionSprite.ColorType.SPRITE_RENDERER; }, typeof(SpriteRenderer));
		// The material script has no renderer, and the next two pairs mismatch script and
		// renderer. All three must end disabled, and no printed line may contain Error.
		var material = Put<ColorTransition>(c => { c.colorPatterns = new[] { red }; c.colorType = ColorTransition.ColorType.MATERIAL; });
		var spriteOnImageScript = Put<ColorTransition>(c => { c.colorPatterns = new[] { red }; c.colorType = ColorTransition.ColorType.SPRITE_RENDERER; }, typeof(SpriteRenderer));
		var imageOnSpriteScript = Put<ColorTransitionSprite>(c => c.colorPatterns = new[] { red }, typeof(Image));
		Assert.DoesNotContain("Error", Output(() => Engine.Run(0.5f)));
		Assert.InRange(lerp.GetComponent<Image>().color.b, 0.3f, 0.7f);
		Assert.InRange(sprite.GetComponent<SpriteRenderer>().color.r, 0.3f, 0.7f);
		Assert.False(material.enabled || spriteOnImageScript.enabled || imageOnSpriteScript.enabled);
		// The instant pattern with transitionSpeed 0.5 is read at 1.05 s in total and must show
		// green, the second of its three colours; Equal<Color> compares both as Color.
		Engine.Run(0.55f);
		Assert.Equal<Color>(green, instant.GetComponent<Image>().color);
	}

	[Fact]
	public void AlphaEffectsFadeWithinTheirBoundsAndKeepTheColour()
	{
		var fade = Put<FadeEffect>(f => { f.delay = 0.5f; f.initialValue = 0.2f; f.finalValue = 0.9f; }, typeof(SpriteRenderer));
		var random = Put<RandomAlpha>(r => { r.minAlphaValue = 0.2f; r.maxAlphaValue = 0.8f; r.speed = 5; }, typeof(SpriteRenderer));
		var pulse = Put<RandomFadeEffect>(r => r.GetComponent<SpriteRenderer>().color = new Color(1, 0.5f, 0.25f, 0.6f), typeof(SpriteRenderer));
		Engine.Run(0.4f);
		// With delay 0.5, alpha is still 0 at 0.4 s.
		Assert.Equal(0, fade.GetComponent<SpriteRenderer>().color.a);
		float[] faded = EachFrame(84, () => fade.GetComponent<SpriteRenderer>().color.a);
		Assert.InRange(faded[35], 0.5f, 0.6f);
		// Alpha starts at 0, so the first 8 of the 84 frames are exempt from the bounds. The
		// 0.9001 top allows float rounding above finalValue, and a lower alpha at frame 83 than at
		// frame 72 shows the fade has turned back down.
		Assert.All(faded.Skip(8), a => Assert.InRange(a, 0.2f, 0.9001f));
		Assert.InRange(faded.Max(), 0.89f, 0.9001f);
		Assert.True(faded[83] < faded[72]);
		float[] alphas = EachFrame(180, () => random.GetComponent<SpriteRenderer>().color.a);
		Assert.All(alphas, a => Assert.InRange(a, 0.2f, 1f));
		Assert.Contains(alphas, a => a < 0.35f);
		UnityEngine.Random.InitState(1); // its first draw lies well inside the margins
		var midway = Put<RandomAlpha>(r => { r.minAlphaValue = 0; r.maxAlphaValue = 1; r.speed = 5; r.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f); }, typeof(SpriteRenderer));
		float[] fromMidway = EachFrame(180, () => midway.GetComponent<SpriteRenderer>().color.a);
		Assert.True(fromMidway.Min() < 0.1f && fromMidway.Max() > 0.9f);
		Color pulsed = pulse.GetComponent<SpriteRenderer>().color;
		// The alpha of 0.6 and the g = r / 2 ratio set at build must survive the effect, compared
		// to four decimals.
		Assert.Equal(0.6f, pulsed.a);
		Assert.Equal(pulsed.r / 2, pulsed.g, 4);
		RenderSettings.fogColor = new Color(1, 0, 0, 1);
		Engine.Frame();
		// One frame after the fog colour changes, the scene's directional light must carry the
		// same colour.
		Assert.Equal(RenderSettings.fogColor, GameObject.Find("Directional Light").GetComponent<Light>().color);
	}

	[Fact]
	public void TransformEffectsScaleAndTurnAsStated()
	{
		var flicker = Put<FlickeringScale>(f => f.scaleType = FlickeringScale.ScaleType.Y);
		var near = Put<CameraBillboard>(b => b.transform.position = new Vector3(20, 3, 20));
		var side = Put<CameraBillboard>(b => b.transform.position = new Vector3(-25, -2, 10));
		var far = Put<CameraBillboard>(b => b.transform.position = new Vector3(3000, 0, 0));
		float[] heights = EachFrame(120, () => flicker.transform.localScale.y);
		// Heights stay within 1.5 to 2 for 120 frames while x stays at 1, so only the Y axis
		// flickers.
		Assert.All(heights, h => Assert.InRange(h, 1.5f, 2f));
		Assert.Equal(1, flicker.transform.localScale.x);
		// Yaw is rounded to three decimals. The near billboard faces yaw 225 with no pitch, and
		// the side one 90 + atan2(10, 25) in degrees ≈ 111.801. The one 3000 units away keeps a
		// zero rotation.
		Assert.Equal((0, 225), (near.transform.rotation.eulerAngles.x, Math.Round(near.transform.rotation.eulerAngles.y, 3)));
		Assert.Equal(90 + Math.Atan2(10, 25) * 180 / Math.PI, side.transform.rotation.eulerAngles.y, 3);
		Assert.Equal(Vector3.zero, far.transform.rotation.eulerAngles);

		var electric = Put<ElectricPan>(e => { e.travelHeight = 10; e.travelSpeed = 4; e.delayTime = 1; Scenes.Ui("ElectricParticle", e.gameObject); });
		Transform particle = electric.transform.FindChild("ElectricParticle");
		// Engine times add up to 0.125, 0.7, 1.2, 1.3 and 1.55 s. The particle reaches
		// travelHeight 10 while still shown, is hidden by 1.2 s, shows again low (1 to 3) and is
		// back at 10 by the last check.
		Engine.Run(0.125f);
		Assert.InRange(particle.position.y, 4, 6);
		Engine.Run(0.575f);
		Assert.Equal((10f, true), (particle.position.y, particle.gameObject.activeSelf));
		Engine.Run(0.5f);
		Assert.False(particle.gameObject.activeSelf);
		Engine.Run(0.1f);
		Assert.True(particle.gameObject.activeSelf);
		Assert.InRange(particle.position.y, 1, 3);
		Engine.Run(0.25f);
		Assert.Equal(10, particle.position.y);

		var triangles = Ui._triangularPanel_PR;
		// MoveBoost and MoveBoostOut run as coroutines owned by GameManager. The panel's x scale
		// is 1.0067 to three decimals after 0.3 s and is back at 1 after 0.5 s more.
		GameManager.instance.StartCoroutine(IngameUiMovement.getInstance.MoveBoost());
		Engine.Run(0.3f);
		Assert.Equal(1.0067f, triangles.localScale.x, 3);
		GameManager.instance.StartCoroutine(IngameUiMovement.getInstance.MoveBoostOut());
		Engine.Run(0.5f);
		Assert.Equal(1f, triangles.localScale.x, 3);
	}

	[Fact]
	public void StageDrivenEffectsFollowTheStage()
	{
		Do("stage 2");
		var rotation = Put<RandomInitRotation>(r => r.maxXrotation = r.maxYrotation = r.maxZrotation = 30);
		// At stage 2 the random rotation stays zero, and child index 1 of three is the only one
		// shown by both child scripts. Disabling SetActiveChildIndex hides all three.
		Assert.Equal(Vector3.zero, rotation.transform.rotation.eulerAngles);
		var children = Put<SetActiveChildIndex>(s => { for (int i = 0; i < 3; i++) Scenes.Ui("Variant " + i, s.gameObject); });
		var background = Put<BackgroundChanger>(s => { for (int i = 0; i < 3; i++) Scenes.Ui("Variant " + i, s.gameObject); });
		Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => children.transform.GetChild(i).gameObject.activeSelf));
		Assert.True(background.transform.GetChild(1).gameObject.activeSelf);
		float yaw = background.transform.eulerAngles.y;
		Assert.True(yaw < 89.5f || yaw > 269.5f);
		children.enabled = false;
		Assert.All(Enumerable.Range(0, 3), i => Assert.False(children.transform.GetChild(i).gameObject.activeSelf));

		Do("stage 7");
		var spinner = Put<Rotating>(r => r.yAxis = true);
		var penta = Put<Rotating>(r => { r.yAxis = true; r.gameObject.name = "BlockerPenta"; });
		// One degree per 0.02 s physics step of scaled time, as in the winner's slow-down.
		Engine.Run(1);
		Time.timeScale = 0.5f;
		Engine.Run(1);
		Time.timeScale = 0;
		Engine.Run(1);
		Assert.Contains(Math.Round(spinner.transform.eulerAngles.y), new double[] { 75, 285 });
		Assert.Contains(Math.Round(penta.transform.eulerAngles.y, 1), new double[] { 37.5, 322.5 });
		Do("stage 8");
		rotation.enabled = false;
		// At stage 8, turning the script off and on again must leave a non-zero rotation.
		rotation.enabled = true;
		Assert.NotEqual(Vector3.zero, rotation.transform.rotation.eulerAngles);

		// Four barriers start inactive. With oneByOne exactly one is activated, and deactivating
		// the barricade's own object hides them all again.
		GameObject[] barriers = Enumerable.Range(0, 4).Select(i => new GameObject("Barrier " + i)).ToArray();
		Array.ForEach(barriers, b => b.SetActive(false));
		var barricade = Put<StartRandomBarricade>(s => { s.barriers = barriers; s.oneByOne = true; });
		Assert.Single(barriers, b => b.activeSelf);
		barricade.gameObject.SetActive(false);
		Assert.DoesNotContain(barriers, b => b.activeSelf);
	}

	[Fact]
	public void FrameRateLogAndMeshEffectsDoWhatTheirCommentsSay()
	{
		Put<TargetFrameRate>(t => t.target = 30);
		Engine.Frame();
		// One frame after the build, the target of 30 must be applied with vSync off.
		Assert.Equal((30, 0), (Application.targetFrameRate, QualitySettings.vSyncCount));

		Put<TestScript>();
		// Splitting on the marker gives one more piece than there are occurrences, so it must be
		// logged three times in 2.05 s and not at all in the second after key A.
		Assert.Equal(3, Output(() => Engine.Run(2.05f)).Split("asdfaSDF").Length - 1);
		Do("key A");
		Assert.Equal("", Output(() => Engine.Run(1)));

		var mesh = new Mesh { vertices = new[] { new Vector3(-2, 0, 0), new Vector3(1, 0, 0), new Vector3(0.5f, 1, 0), new Vector3(1, 1, 0) } };
		var reference = new GameObject("Reference");
		reference.transform.rotation = Quaternion.Euler(30, 0, 0);
		// With maxRange 2 and the reference tilted 30° about x, the vertex at x -2 is lifted and
		// the one at x 0.5 is pushed below 0. All x values stay, and (1, 0, 0) is unchanged;
		// Output only hides the frame's log.
		Put<MeshBending>(m => { m.maxRange = 2; m.referRotation = reference.transform; m.GetComponent<MeshFilter>().sharedMesh = mesh; }, typeof(MeshFilter));
		Output(() => Engine.Frame());
		Vector3[] bent = mesh.vertices;
		Assert.True(bent[0].y > 0 && bent[2].y < 0);
		Assert.Equal((-2, 0.5f), (bent[0].x, bent[2].x));
		Assert.Equal(new Vector3(1, 0, 0), bent[1]);
	}

	[Fact]
	public void TheMissileWarningArrowFollowsThePlayerAlongTheRoad()
	{
		Assert.DoesNotContain("Error", Output(() => Engine.Run(0.5f)));
		Do("play", "wait 2");
		Transform arrow = GameObject.Find("Missile Warning").transform;
		VertexManager road = VertexManager.instance;
		// After play and 2 s, the arrow's z lies between the road vertices at currentIndex - 1 and
		// currentIndex. Its x scale is 35/60 + 0.36 ≈ 0.9433, compared to four decimals.
		Assert.InRange(arrow.position.z, road.vertices[road.currentIndex - 1].z, road.vertices[road.currentIndex].z);
		Assert.Equal(35f / 60 + 0.36f, arrow.localScale.x, 4);
	}
}
