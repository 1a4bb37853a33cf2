/*
 * Exercises the fight scene: the match camera and its focus states, the slow motion after an enemy
 * death, the player's stop distance from the enemy, the get-up animation, a raycaster, the hit
 * effects and the stats reset. Ring and Fighters each build a scene and keep the objects that
 * tests later move or inspect in fields. Behind and Cast hold the shared checks. Camera state is
 * read from the static LevelManager.cameraState and driven by static flags on GameConstants,
 * AiWeaponController and ChairController, which the tests set between frames.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RingTests
{
	CameraScript cam;
	Transform playerFocus, enemyFocus, chair;

	/// <summary>
	/// Adds a tagged Focus child one unit above the fighter, which Behind uses as the camera
	/// target.
	/// </summary>
	static Transform Focus(GameObject fighter, string tag)
	{
		GameObject focus = Stage.Child("Focus", fighter.transform);
		focus.transform.localPosition = new Vector3(0f, 1f, 0f);
		focus.tag = tag;
		return focus.transform;
	}

	/// <summary>
	/// Player at the origin with yaw 30, enemy 3 ahead facing back, a PickUp chair at (3, 0, -2)
	/// with a Seat child, and a camera using distance 4 and height 2 normally, or 7 and 4 during
	/// substitution.
	/// </summary>
	void Ring()
	{
		CameraScript.isGameStarted = true;
		using (Host.Scene())
		{
			LevelManager level = Stage.Add<LevelManager>("LevelManager");
			level.player = new GameObject("Player");
			level.player.transform.eulerAngles = new Vector3(0f, 30f, 0f);
			level.enemy = new GameObject("Enemy");
			level.enemy.transform.position = new Vector3(0f, 0f, 3f);
			level.enemy.transform.eulerAngles = new Vector3(0f, 180f, 0f);
			playerFocus = Focus(level.player, "PlayerCamerFocus");
			enemyFocus = Focus(level.enemy, "EnemyCameraFocus");
			Stage.Add<ChairController>("ChairController");
			Stage.Add<AiWeaponController>("AiWeaponController");
			Stage.Add<PickupItemsContainer>("PickupItems").isChairAllowed = true;
			GameObject pickUp = new GameObject("Chair") { tag = "PickUp" };
			pickUp.transform.position = new Vector3(3f, 0f, -2f);
			chair = Stage.Child("Seat", pickUp.transform).transform;
			cam = Stage.Add<CameraScript>("Main Camera");
			cam.distance = 4f;
			cam.height = 2f;
			cam.distanceInSub = 7f;
			cam.heightInSub = 4f;
			cam.movementFocus = Stage.Child("MovementFocus", cam.transform).transform;
		}
	}

	/// <summary>
	/// The expected spot is distance units behind the target along its yaw, at the target's height
	/// plus cam.height. For the player focus at (0, 1, 0) with yaw 30 and distance 4 this is about
	/// (-2, 3, -3.46); for the enemy focus at (0, 1, 3) with yaw 180 it is (0, 3, 7).
	/// </summary>
	void Behind(Transform target, float distance)
	{
		Vector3 want = target.position - Quaternion.Euler(0f, target.eulerAngles.y, 0f) * Vector3.forward * distance;
		want.y = target.position.y + cam.height;
		Assert.True(Vector3.Distance(want, cam.transform.position) < 0.01f, want + " vs " + cam.transform.position);
	}

	[Fact]
	public void MatchCameraTurnsToOwnFocusAndFollowsThePlayer()
	{
		Stage.Reset();
		Ring();
		// The enemy focus is untagged for the first frame, to check that the camera starts without
		// errors. The tag is restored before the camera runs.
		enemyFocus.tag = "Untagged";
		Host.Frame();
		Assert.Equal("PLAYING", cam.cameraState);
		Assert.Equal(LevelManager.GameCameraState.OWN_FOCUS, LevelManager.cameraState);
		Assert.Empty(Host.errors);
		enemyFocus.tag = "EnemyCameraFocus";
		Host.Run(5f);
		Behind(playerFocus, 4f);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SubstitutionZoomsOutAndWeaponsTurnTheCamera()
	{
		Stage.Reset();
		Ring();
		Host.Frame();
		// Either substitution switches to the 7 and 4 view. An enemy substitution also focuses the
		// enemy, and clearing both returns to 4 and 2.
		GameConstants.substitueInProgress = true;
		Host.Frames(5);
		Assert.Equal(LevelManager.GameCameraState.OWN_FOCUS, LevelManager.cameraState);
		Assert.Equal(new[] { 7f, 4f }, new[] { cam.distance, cam.height });
		GameConstants.substitueInProgress = false;
		GameConstants.enemyInSubstitute = true;
		Host.Frames(5);
		Assert.Equal(LevelManager.GameCameraState.ENEMY_FOCUS, LevelManager.cameraState);
		Assert.Equal(new[] { 7f, 4f }, new[] { cam.distance, cam.height });
		GameConstants.enemyInSubstitute = false;
		Host.Frames(5);
		Assert.Equal(new[] { 4f, 2f }, new[] { cam.distance, cam.height });

		LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
		// After five seconds the camera sits behind the enemy focus at (0, 3, 7).
		GameConstants.enemyCanAttackWithWeapon = true;
		Host.Run(5f);
		Assert.Equal(LevelManager.GameCameraState.ENEMY_FOCUS, LevelManager.cameraState);
		Behind(enemyFocus, 4f);

		// An AI weapon focus moves to Chair_Focus, about (3, 2, -7) behind the seat at distance 5.
		// A chair controller focus alone switches the state within one frame.
		AiWeaponController._instance.focusWeapon = true;
		Host.Run(5f);
		Assert.Equal(LevelManager.GameCameraState.Chair_Focus, LevelManager.cameraState);
		Behind(chair, 5f);
		AiWeaponController._instance.focusWeapon = false;
		LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
		ChairController._instance.focusWeapon = true;
		Host.Frame();
		Assert.Equal(LevelManager.GameCameraState.Chair_Focus, LevelManager.cameraState);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void EnemyDeathSlowsTimeToATenthThenRestoresItAndReturnsToThePlayer()
	{
		Stage.Reset();
		Ring();
		Host.Frame();
		LevelManager.cameraState = LevelManager.GameCameraState.ENEMY_DEATH;
		float least = 1f;
		// Capped at 600 frames, so a state that never ends fails the assertions instead of
		// looping. The lowest timeScale seen must be about 0.1.
		for (int i = 0; i < 600 && LevelManager.cameraState == LevelManager.GameCameraState.ENEMY_DEATH; i++)
		{
			Host.Frame();
			least = Mathf.Min(least, Time.timeScale);
		}
		Assert.InRange(least, 0.09f, 0.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(LevelManager.GameCameraState.OWN_FOCUS, LevelManager.cameraState);
		Assert.Empty(Host.errors);
	}

	Animator player;
	GameObject bone, hud;

	/// <summary>
	/// The enemy's Spine bone sits at z 1.35 and is attached through BoneScript. gloveDistance
	/// starts at 9, so Cast can tell whether anything changed it.
	/// </summary>
	void Fighters()
	{
		using (Host.Scene())
		{
			player = Stage.Add<Animator>("Player");
			player.gameObject.AddComponent<playerAnimation>();
			Stage.Add<PlayerAnimationControllerScript>("Glove", player.transform);
			GameObject enemy = new GameObject("Enemy");
			enemy.transform.position = new Vector3(0f, 0f, 3f);
			enemy.AddComponent<AiAnimation>();
			enemy.AddComponent<EnemyAnimationControllerScript>();
			bone = Stage.Child("Spine", enemy.transform);
			bone.transform.position = new Vector3(0f, 0f, 1.35f);
			BoneScript.AttachBonesToEnemy(enemy.transform);
			hud = new GameObject("HUD") { tag = "HUD" };
		}
		player.SetBool("Walking", true);
		PlayerAnimationControllerScript.gloveDistance = 9f;
	}

	/// <summary>
	/// Runs 16 frames, then compares gloveDistance to three decimals and expects Idle to be
	/// triggered exactly when Walking is cleared.
	/// </summary>
	void Cast(float glove, bool idle)
	{
		Host.Frames(16);
		Assert.Equal(glove, PlayerAnimationControllerScript.gloveDistance, 3);
		Assert.Equal(idle, player.IsTriggerSet("Idle"));
		Assert.Equal(!idle, player.GetBool("Walking"));
	}

	[Fact]
	public void EnemyBoneJustAheadStopsThePlayerToIdle()
	{
		Stage.Reset();
		Fighters();
		Cast(0.1f, true);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PlayerIsStoppedOnlyByAnEnemyWithinReachWhileTheMatchRuns()
	{
		Stage.Reset();
		Fighters();
		// A hidden HUD or a won match leaves the distance at 9. Moving the bone 0.2 further raises
		// it from 0.1 to 0.3 without a stop. A bone on the Weapon layer gives 0.1 but does not
		// stop the player.
		hud.SetActive(false);
		Cast(9f, false);
		hud.SetActive(true);
		GameConstants.winStatus = GameConstants.WinStatus.WON;
		Cast(9f, false);
		GameConstants.winStatus = GameConstants.WinStatus.NONE;
		bone.transform.position = new Vector3(0f, 0f, 1.55f);
		Cast(0.3f, false);
		bone.transform.position = new Vector3(0f, 0f, 1.35f);
		bone.layer = LayerMask.NameToLayer("Weapon");
		Cast(0.1f, false);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void GetUpEndsWhenItsClipHasFullyPlayed()
	{
		Stage.Reset();
		Fighters();
		// The GetUp state lasts 2 seconds, so the flag is still set at 1.9 seconds and cleared by
		// 2.1.
		player.SetBool("GetUp", true);
		player.SetCurrentState("GetUp", 2f, new GetUpSMB());
		Host.Run(1.9f);
		Assert.True(player.GetBool("GetUp"));
		Host.Run(0.2f);
		Assert.False(player.GetBool("GetUp"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void RaycasterPlaysIdleWhenSomethingOnItsLayersIsWithinOneAhead()
	{
		Stage.Reset();
		Animation fighter;
		GameObject thing;
		using (Host.Scene())
		{
			fighter = Stage.Add<Animation>("Fighter");
			Stage.Add<RaycasterScript>("Eyes", fighter.transform);
			thing = new GameObject("Thing") { layer = LayerMask.NameToLayer("Enemy") };
			thing.transform.position = new Vector3(0f, 0f, 1.2f);
			new GameObject("HUD") { tag = "HUD" };
		}
		Host.Frame();
		// An Enemy-layer object 1.2 ahead does not trigger idle_1. Layer 11 at 2 ahead does not
		// trigger it either, while layer 11 at 1.2 does.
		Assert.False(fighter.IsPlaying("idle_1"));
		thing.layer = 11;
		thing.transform.position = new Vector3(0f, 0f, 2f);
		Host.Frame();
		Assert.False(fighter.IsPlaying("idle_1"));
		thing.transform.position = new Vector3(0f, 0f, 1.2f);
		Host.Frame();
		Assert.True(fighter.IsPlaying("idle_1"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void HitShowsFadesAndHidesTheBloodAndTheLowPowerSpriteToggles()
	{
		Stage.Reset();
		InGameEffectsMenuManager effects;
		using (Host.Scene())
		{
			effects = Stage.Add<InGameEffectsMenuManager>("InGameEffects");
			effects.ownPlayerBlood = Stage.Add<Image>("OwnBlood", effects.transform).gameObject;
			effects.opponentPlayerBlood = Stage.Add<Image>("OpponentBlood", effects.transform).gameObject;
			effects.ownPlayerLowPowerBlood = Stage.Child("LowPower", effects.transform);
			// All three effect children start inactive, so later checks show only what the manager
			// turned on.
			for (int i = 0; i < 3; i++) effects.transform.GetChild(i).gameObject.SetActive(false);
		}
		GameObject[] blood = { effects.ownPlayerBlood, effects.opponentPlayerBlood };
		effects.displayOwnPlayerBoold();
		effects.displayOpponentPlayerBoold();
		// Neither blood image shows at 0.15 seconds. At 0.75 both show with alpha near 0.5, and at
		// 1.05 both are hidden with alpha 0.
		Host.Run(0.15f);
		Assert.All(blood, b => Assert.False(b.activeSelf));
		Host.Run(0.6f);
		Assert.All(blood, b => Assert.True(b.activeSelf));
		Assert.All(blood, b => Assert.InRange(b.GetComponent<Image>().color.a, 0.5f, 0.52f));
		Host.Run(0.3f);
		Assert.All(blood, b => Assert.False(b.activeSelf));
		Assert.All(blood, b => Assert.Equal(0f, b.GetComponent<Image>().color.a));

		effects.displayOwnLowPowerSprite();
		Assert.True(effects.ownPlayerLowPowerBlood.activeSelf);
		effects.hideOwnLowPowerSprite();
		Assert.False(effects.ownPlayerLowPowerBlood.activeSelf);

		InGameEffectsMenuManager second;
		using (Host.Scene()) second = Stage.Add<InGameEffectsMenuManager>("InGameEffects");
		Host.Frame();
		// A second manager is destroyed, and the static instance stays the first one.
		Assert.True(second == null);
		Assert.Same(effects, InGameEffectsMenuManager.instance);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void StatsResetZeroesEveryCounter()
	{
		Stage.Reset();
		// Every public static field is set to 3 through reflection, so any counter the reset
		// skipped would still read 3.
		FieldInfo[] counters = typeof(GameStatsScript).GetFields(BindingFlags.Public | BindingFlags.Static);
		foreach (FieldInfo f in counters) f.SetValue(null, 3);
		GameStatsScript.resetStatsData();
		Assert.All(counters, f => Assert.Equal(0, f.GetValue(null)));
	}
}
