/*
 * Tests that build small scenes, advance them with Host.Frame, Host.Frames and Host.Run, and check
 * the resulting transforms, animator flags, animation setup, object lifetimes and JSON round
 * trips. Every test starts with Stage.Reset so statics, PlayerPrefs and Host state begin fresh.
 * Each test then wires objects inside a Host.Scene() block before any frame runs. Most tests end
 * by requiring Host.errors to be empty, so an exception logged in any frame fails them. Near, At,
 * Key and Json are the shared setup and check helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneToolsTests
{
	/// <summary>
	/// Passes when the two points are closer than tol (default 0.05 units), and prints both on
	/// failure.
	/// </summary>
	static void Near(Vector3 want, Vector3 got, float tol = 0.05f)
	{
		Assert.True(Vector3.Distance(want, got) < tol, "want " + want + " got " + got);
	}

	/// <summary>
	/// Makes a fresh object at a world position, turned only about Y; pitch and roll stay 0.
	/// </summary>
	static Transform At(string name, Vector3 pos, float yaw = 0f)
	{
		Transform t = new GameObject(name).transform;
		t.position = pos;
		t.eulerAngles = new Vector3(0, yaw, 0);
		return t;
	}

	/// <summary>
	/// Holds the key for exactly one frame, so a component polling input in that frame sees it
	/// down.
	/// </summary>
	static void Key(string key)
	{
		Host.HoldKey(key);
		Host.Frame();
		Host.ReleaseKey(key);
	}

	[Fact]
	public void CutSceneCameraTurnsPlayingIntoOwnFocusThenFollowsTheTargetFromTheFront()
	{
		Stage.Reset();
		Transform target, cam;
		using (Host.Scene())
		{
			target = At("Player", new Vector3(2, 1, 3), 90);
			cam = At("CutSceneCamera", Vector3.zero);
			cam.gameObject.AddComponent<CutSceneCamera>().target = target;
		}
		// One frame settles the state to OWN_FOCUS, but the camera has not yet moved from the
		// origin.
		Host.Frame();
		Assert.Equal(CutSceneCamera.GameCameraState.OWN_FOCUS, CutSceneCamera.cameraState);
		Near(Vector3.zero, cam.position);

		// After 6 s the camera rests 10 units in front of the target along its facing: yaw 90
		// faces +x, so x is 2+10=12, z stays 3, and y is 6.
		Host.Run(6f);
		Near(new Vector3(12, 6, 3), cam.position);
		Near((target.position - cam.position).normalized, cam.forward, 0.01f);

		// In ENEMY_FOCUS the camera no longer follows: moving the target for 1 s leaves the camera
		// where it was.
		CutSceneCamera.cameraState = CutSceneCamera.GameCameraState.ENEMY_FOCUS;
		target.position = new Vector3(-5, 1, 0);
		Host.Run(1f);
		Near(new Vector3(12, 6, 3), cam.position);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ChaseCameraCopiesTheMainCamerasYawAndPositionOnceOneExists()
	{
		Stage.Reset();
		Transform chase;
		// No object is tagged MainCamera yet, so each of the two frames may log errors, and all of
		// them must be NullReferenceException.
		using (Host.Scene()) chase = Stage.Add<ChaseCamera>("ChaseCamera").transform;
		Host.Frames(2);
		Assert.NotEmpty(Host.errors);
		Assert.All(Host.errors, e => Assert.IsType<NullReferenceException>(e));

		// Cleared so the final empty check covers only the frames after the main camera exists.
		Host.errors.Clear();
		Camera main = Stage.Add<Camera>("Main Camera");
		main.gameObject.tag = "MainCamera";
		main.transform.localPosition = new Vector3(1, 2, 3);
		// Pitch 20 and roll 10 are dropped; only the yaw of 45 and the position are copied.
		main.transform.localEulerAngles = new Vector3(20, 45, 10);
		Host.Frames(2);
		Near(new Vector3(1, 2, 3), chase.localPosition);
		Near(new Vector3(0, 45, 0), chase.localEulerAngles);

		// A second change is picked up within a single frame, so the copy is redone every frame.
		main.transform.localPosition = new Vector3(-4, 0, 7);
		main.transform.localEulerAngles = new Vector3(0, 300, 0);
		Host.Frame();
		Near(new Vector3(-4, 0, 7), chase.localPosition);
		Near(new Vector3(0, 300, 0), chase.localEulerAngles);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void EnvironmentCameraFollowsOnlyWhileAHairBeardOrMoustacheMenuIsOpen()
	{
		Stage.Reset();
		Transform target, cam;
		Vector3 start = new Vector3(1, 4, 8);
		using (Host.Scene())
		{
			target = At("Player", new Vector3(0, 1, 0));
			cam = At("EnvironmentCamera", start);
			cam.eulerAngles = new Vector3(10, 170, 0);
			cam.gameObject.AddComponent<EnvironmentCamera>().target = target;
		}
		// With the menu state as Stage.Reset leaves it, the camera keeps its starting pose.
		Host.Run(1f);
		Near(start, cam.position);
		Near(new Vector3(10, 170, 0), cam.eulerAngles);

		// Update's fixed (0, -168, -3) sets the heading: 10 units back along it.
		Vector3 back = new Vector3(10 * Mathf.Sin(12 * Mathf.Deg2Rad), 6, 10 * Mathf.Cos(12 * Mathf.Deg2Rad));
		// Each menu moves the target by (1, 0, -2) and gives 4 s to settle. In the first pass the
		// target reaches (1, 1, -2), back is about (2.08, 6, 9.78), and the camera should be near
		// (3.08, 6, 7.78) while looking at the target.
		foreach (editPlayerMenuListener.customPlayerMenuState menu in new[] { editPlayerMenuListener.customPlayerMenuState.HAIR_MENU, editPlayerMenuListener.customPlayerMenuState.BEARD_MENU, editPlayerMenuListener.customPlayerMenuState.MOUSTACHE_MENU })
		{
			editPlayerMenuListener.customMenuState = menu;
			target.position += new Vector3(1, 0, -2);
			Host.Run(4f);
			Near(new Vector3(target.position.x, 0, target.position.z) + back, cam.position);
			Near((target.position - cam.position).normalized, cam.forward, 0.01f);
		}

		// NONE sends the camera back to its starting position and angles within 5 s.
		editPlayerMenuListener.customMenuState = editPlayerMenuListener.customPlayerMenuState.NONE;
		Host.Run(5f);
		Near(start, cam.position);
		Near(new Vector3(10, 170, 0), cam.eulerAngles);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void RotateFocusSwingsItsYawBetween0And90()
	{
		Stage.Reset();
		Transform t;
		// At speed 20 the yaw moves 20 degrees per second and turns back at 90.
		using (Host.Scene()) (t = new GameObject("Focus").transform).gameObject.AddComponent<RotateFocus>().speed = 20;
		// 6 s covers 120 degrees: up to 90 by 4.5 s, then back down to 60. Another 1.5 s brings it
		// to 30. The precision 0 compares whole degrees.
		Host.Run(6f);
		Assert.Equal(60, t.eulerAngles.y, 0);
		Host.Run(1.5f);
		Assert.Equal(30, t.eulerAngles.y, 0);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PlayerActionsKeysSetTheirBoolsAndBlendValueAndAFinishedStateClearsItsBool()
	{
		Stage.Reset();
		Animator anim;
		using (Host.Scene())
		{
			anim = Stage.Add<Animator>("Fighter");
			anim.gameObject.AddComponent<PlayerActionsListener>();
		}
		Host.Frame();
		// Parallel arrays: key i should leave bool i as the only true flag and BlendValue at
		// blends[i]. The four attack keys give 0 to 0.5, and space, d and m all read 0.66.
		string[] keys = { "a", "s", "z", "x", "space", "d", "m" };
		string[] bools = { "attack", "attack", "attack", "attack", "impact", "dodge", "death" };
		float[] blends = { 0f, 0.166f, 0.333f, 0.5f, 0.66f, 0.66f, 0.66f };
		for (int i = 0; i < keys.Length; i++)
		{
			Key(keys[i]);
			Assert.Equal(blends[i], anim.GetFloat("BlendValue"));
			// Each distinct bool is compared with the current key's bool, so flags set by earlier
			// keys must have been cleared.
			foreach (string b in bools.Distinct()) Assert.Equal(b == bools[i], anim.GetBool(b));
		}

		// Only the first held key of the chain counts.
		Host.HoldKey("x");
		Key("a");
		Host.ReleaseKey("x");
		Assert.Equal(0f, anim.GetFloat("BlendValue"));
		Assert.True(anim.GetBool("attack"));

		// With a 1 s attack state, the bool is still set after 0.75 s and gone by 0.85 s.
		anim.SetCurrentState("attack", 1f);
		Host.Run(0.75f);
		Assert.True(anim.GetBool("attack"));
		Host.Run(0.1f);
		Assert.False(anim.GetBool("attack"));

		// Death is never made the current animation, so its finished state keeps the bool.
		anim.SetCurrentState("death", 1f);
		Host.Run(1f);
		Assert.True(anim.GetBool("death"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void StartAnimatorKeyAAndGUIScriptAttackEnableAnimatorsAndResetLoadsTheTestScene()
	{
		Stage.Reset();
		Animator own, p1, p2;
		GUIScript gui;
		using (Host.Scene())
		{
			own = Stage.Add<Animator>("Tester");
			own.enabled = false;
			own.gameObject.AddComponent<StartAnimator>();
			(p1 = Stage.Add<Animator>("Player")).enabled = false;
			(p2 = Stage.Add<Animator>("Enemy")).enabled = false;
			gui = Stage.Add<GUIScript>("GUI");
			gui.player = new[] { p1, p2 };
		}
		// The S key leaves the tester's animator off; only A enables it.
		Key("s");
		Assert.False(own.enabled);
		Key("a");
		Assert.True(own.enabled);

		// The Attack button enables every animator in gui.player, here both fighters.
		Host.PressButton("Attack");
		Host.Frame();
		Assert.True(p1.enabled && p2.enabled);
		// Application.loadRequests records scene loads; only the reset button adds "testttt".
		Assert.Empty(Application.loadRequests);
		Host.PressButton("reset");
		Host.Frame();
		Assert.Equal(new[] { "testttt" }, Application.loadRequests);
		Assert.Empty(Host.errors);

		// One fighter only: the first starts, the second index throws.
		p1.enabled = false;
		gui.player = new[] { p1 };
		Host.PressButton("Attack");
		Host.Frame();
		Assert.True(p1.enabled);
		// The single error confirms that p1 was enabled before the failing second index.
		Assert.IsType<IndexOutOfRangeException>(Assert.Single(Host.errors));
	}

	[Fact]
	public void AnimationMixerSetsLayersLoopingAndMixingAndMergeSwapsTheLayers()
	{
		Stage.Reset();
		Animation anim;
		Transform shoulder;
		using (Host.Scene())
		{
			anim = Stage.Add<Animation>("Mixer");
			shoulder = Stage.Child("Shoulder", anim.transform).transform;
			anim.gameObject.AddComponent<AnimationMixer>().shoulder = shoulder;
		}
		Host.Frame();
		string walk = "standard_walk_inPlace", run = "running_inPlace";
		// Walk, cross and run land on layers 0, 1 and 2, and all four clips loop.
		Assert.Equal(new[] { 0, 1, 2 }, new[] { anim[walk].layer, anim["cross"].layer, anim[run].layer });
		Assert.All(new[] { walk, "cross", run, "box_walk" }, n => Assert.Equal(WrapMode.Loop, anim[n].wrapMode));
		// Cross mixes only from the shoulder bone, box_walk from the mixer's own root transform.
		Assert.Equal(new[] { shoulder }, anim["cross"].mixingTransforms);
		Assert.Equal(new[] { anim.transform }, anim["box_walk"].mixingTransforms);
		Assert.False(anim.isPlaying);

		// Merging puts cross on layer 2 and starts it playing, while walk keeps layer 0.
		anim.GetComponent<AnimationMixer>().MergeTwoAnimations("cross", walk);
		Assert.Equal(0, anim[walk].layer);
		Assert.Equal(2, anim["cross"].layer);
		Assert.True(anim.IsPlaying("cross"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AudienceStartsEveryChildOnALoopingCrowdClipAtItsOwnTime()
	{
		Stage.Reset();
		// A fixed seed makes the random clip choice and start times repeatable.
		UnityEngine.Random.InitState(8);
		List<Animation> crowd = new List<Animation>();
		using (Host.Scene())
		{
			Transform stand = Stage.Add<AudienceContrler>("Audience").transform;
			// Each fan sits under its own Row child, so the fans are grandchildren of the Audience
			// object.
			for (int i = 0; i < 4; i++) crowd.Add(Stage.Add<Animation>("Fan" + i, Stage.Child("Row", stand).transform));
		}
		Host.Frame();
		string[] clips = { "Take 001", "SimpleMove", "Claping", "Strike", "LeftRightShaking", "LeftShaking", "RightHandShaknig" };
		List<float> times = new List<float>();
		foreach (Animation a in crowd)
		{
			Assert.Equal(WrapMode.Loop, a.wrapMode);
			// Each fan plays exactly one of the seven clips, started at a time between 0 and 3.1.
			string playing = Assert.Single(clips, c => a.IsPlaying(c));
			Assert.InRange(a[playing].time, 0f, 3.1f);
			times.Add(a[playing].time);
		}
		// The four start times must all differ.
		Assert.Equal(4, times.Distinct().Count());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void WeaponIsThrownForwardAndResetBackAtItsStartAimedAtItsTarget()
	{
		Stage.Reset();
		ItemTest item;
		Transform target;
		Vector3 start = new Vector3(0, 1, 0);
		using (Host.Scene())
		{
			target = At("Enemy", new Vector3(6, 1, 6));
			Transform w = At("Chair", start);
			// Kinematic and without gravity, the chair stays at its start until thrown.
			Rigidbody body = w.gameObject.AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.useGravity = false;
			item = w.gameObject.AddComponent<ItemTest>();
			item.forceToThrow = 500;
			item.throwAt = target.gameObject;
		}
		Transform t = item.transform;
		Host.Run(0.5f);
		Near(start, t.position, 1e-4f);
		// distanceFromObject tracks the straight distance to the target: sqrt(6² + 0 + 6²) ≈ 8.485
		// at start.
		Assert.Equal(Vector3.Distance(start, target.position), item.distanceFromObject, 3);

		// The first throw goes along the chair's own forward (+z at yaw 0), not at the target. It
		// ends past z 3 and below y 0.5 with x still 0.
		item.Attack();
		Host.Frames(30);
		Assert.True(t.position.z > 3 && t.position.y < 0.5f && Mathf.Abs(t.position.x) < 1e-3f, t.position.ToString());
		Assert.Equal(Vector3.Distance(t.position, target.position), item.distanceFromObject, 3);

		// ResetWeapon puts the chair back at start, facing the target: (6, 0, 6) / 8.485.
		item.ResetWeapon();
		Host.Frames(30);
		Near(start, t.position, 1e-4f);
		Near((target.position - start).normalized, t.forward, 1e-3f);

		// After the reset, the next throw follows that diagonal, so x and z stay equal.
		item.Attack();
		Host.Frames(10);
		Assert.True(t.position.x > 1 && Mathf.Abs(t.position.x - t.position.z) < 1e-3f, t.position.ToString());
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DestroySelfGoesAfterItsFirstFrameAndAParticleHalfASecondAfterItSpawns()
	{
		Stage.Reset();
		GameObject self, particle;
		using (Host.Scene())
		{
			self = Stage.Add<DestroySelf>("Self").gameObject;
			particle = Host.Prefab(Stage.Add<DestroyPartical>("Sparks").gameObject);
		}
		Assert.True(self != null);
		Host.Frame();
		Assert.True(self == null);

		// An instance spawned after 1 s is alive at 0.4 s and gone by 0.55 s.
		Host.Run(1f);
		GameObject sparks = UnityEngine.Object.Instantiate(particle);
		Host.Run(0.4f);
		Assert.True(sparks != null);
		Host.Run(0.15f);
		Assert.True(sparks == null);
		Assert.True(particle != null);
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// Adds entries default ComboData objects to both lists inside the scene block, before the
	/// first frame processes them.
	/// </summary>
	static JsonTest Json(int entries)
	{
		using (Host.Scene())
		{
			JsonTest json = Stage.Add<JsonTest>("JsonTest");
			for (int i = 0; i < entries; i++)
			{
				json.comboData.Add(new ComboData());
				json.retrievedData.Add(new ComboData());
			}
			return json;
		}
	}

	[Fact]
	public void TenCombosAreSavedAsJsonStringsAndReadBackEqual()
	{
		Stage.Reset();
		// After one frame, entry i holds counts 1, name "Combo i+1" and comboNumber i, and saving
		// gives one JSON string per entry.
		JsonTest json = Json(10);
		Host.Frame();
		json.SaveDataToJson();
		Assert.Equal(10, json.savedToJson_String.Length);
		Assert.Equal("{\"counts\":1,\"name\":\"Combo 1\",\"comboNumber\":0}", json.savedToJson_String[0]);

		json.RetrieveDataFromJson();
		for (int i = 0; i < 10; i++)
		{
			ComboData back = json.retrievedData[i];
			// Read-back entries are new objects with equal values, not the originals.
			Assert.NotSame(json.comboData[i], back);
			Assert.Equal((1, "Combo " + (i + 1), i), (back.counts, back.name, back.comboNumber));
		}
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void JsonTestNeedsTenEntriesAndASaveBeforeReading()
	{
		Stage.Reset();
		// With 9 entries, the first frame logs exactly one ArgumentOutOfRangeException, so ten
		// entries are needed.
		Json(9);
		Host.Frame();
		Assert.IsType<ArgumentOutOfRangeException>(Assert.Single(Host.errors));

		Stage.Reset();
		JsonTest json = Json(10);
		Host.Frame();
		// Reading before any save throws IndexOutOfRangeException.
		Assert.Throws<IndexOutOfRangeException>(() => json.RetrieveDataFromJson());
	}
}
