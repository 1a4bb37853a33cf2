/*
 * Tests cover the match HUD, the fighting tutorial and the enemy spawner. Match builds the HUD
 * with the level manager, camera, swipe listener, sound manager and two substitute buttons.
 * Tutorial fills the tutorial manager's object fields by reflection. Ring builds a spawner over
 * ten wrestler prefabs. The tests set GameConstants values, step time and read bar fills, labels,
 * sounds and spawned enemies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
	HUDMenu hud;
	TutorialMenuManager tut;
	AudioClip pin = new AudioClip { name = "pin" }, bell = new AudioClip { name = "bell" };

	static Image Img(string name, Transform parent) { return Stage.Add<Image>(name, parent); }

	void Match()
	{
		using (Host.Scene())
		{
			LevelManager level = Stage.Add<LevelManager>("LevelManager");
			level.player = new GameObject("Player");
			level.enemy = new GameObject("Enemy");
			PrefabsContainer prefabs = Stage.Add<PrefabsContainer>("PrefabsContainer");
			prefabs.ComboSelectionMenu = Host.Prefab(new GameObject("ComboSelectionMenu"));
			prefabs.playerAvatars = Enumerable.Range(0, 6).Select(i => new Sprite { name = "A" + i }).ToArray();
			Stage.Add<PickupItemsContainer>("PickupItems");
			Stage.Add<ChairController>("Chair");
			Stage.Add<AiWeaponController>("AiWeapon");
			CameraScript cam = Stage.Add<Camera>("Main Camera").gameObject.AddComponent<CameraScript>();
			cam.tag = "MainCamera";
			cam.target = cam.ownPlayer = level.player.transform;
			cam.enemyPlayer = level.enemy.transform;
			ActionSwipeListener swipe = Stage.Add<ActionSwipeListener>("ActionSwipe");
			swipe.ActionButtons = Stage.Child("ActionButtons", swipe.transform);
			SoundEffectManager sfx = Stage.Add<AudioSource>("Sounds").gameObject.AddComponent<SoundEffectManager>();
			sfx.pinSoundClip = pin;
			sfx.bellSoundClip = bell;
			Transform t = new GameObject("HUD").transform;
			hud = t.gameObject.AddComponent<HUDMenu>();
			hud.enemyLifeBar = Img("EnemyLife", t);
			hud.playerLifeBar = Img("PlayerLife", t);
			hud.playerComboBar = Img("ComboBar", t);
			hud.playerComboBar.fillAmount = 0f;
			hud.playerComboCircle = Img("ComboCircle", t);
			hud.enemyNameLabel = Stage.Add<Text>("EnemyName", t);
			hud.playerNameLabel = Stage.Add<Text>("PlayerName", t);
			hud.referee = Stage.Add<UISprite>("Referee", t);
			hud.referee.gameObject.SetActive(false);
			hud.joystick = Stage.Child("Joystick", t);
			hud.pinCounter = Stage.Add<Text>("PinCounter", t);
			// Each substitute button holds Avatar as child 0 and LifeBar as child 1, with Fill
			// inside LifeBar.
			hud.enemySubButtons = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				Transform b = Img("EnemySub" + i, t).transform;
				Img("Avatar", b);
				Img("Fill", Img("LifeBar", b).transform);
				hud.enemySubButtons[i] = b.gameObject;
			}
		}
		Host.Frames(2);
	}

	/// <summary>
	/// Part 0 returns the avatar image itself. Any other part returns the image nested one level
	/// below it, so part 1 reads the life Fill.
	/// </summary>
	Image Sub(int button, int part) { Transform b = hud.enemySubButtons[button].transform.GetChild(part); return (part == 0 ? b : b.GetChild(0)).GetComponent<Image>(); }

	[Fact]
	public void HudShowsTheFightersTheirLivesAndCountsThePinWithTheRefereeAndOneBell()
	{
		Stage.Reset();
		PlayerPrefs.SetString("playerName", "Zed");
		ControllerScript.team2 = 3;
		Match();
		Assert.Equal("Zed", hud.playerNameLabel.text);
		Assert.Equal("Red Cobra", hud.enemyNameLabel.text);

		GameConstants.isGameStarted = true;
		GameConstants.enemyLife = 40f;
		GameConstants.playerLife = 70f;
		Host.Run(0.4f);
		Assert.Equal(1f, hud.enemyLifeBar.fillAmount);
		Host.Run(0.2f);
		Assert.Equal(0.4f, hud.enemyLifeBar.fillAmount, 3);
		Assert.Equal(0.7f, hud.playerLifeBar.fillAmount, 3);
		GameConstants.enemyLife = 20f;
		Host.Run(0.5f);
		Assert.Equal(0.2f, hud.enemyLifeBar.fillAmount, 3);

		hud.StartCountdown();
		Assert.True(LevelManager.instance.shouldPlayPinAnimation && LevelManager.instance.stopReferee);
		Assert.True(hud.referee.gameObject.activeSelf);
		Assert.False(ActionSwipeListener.instance.ActionButtons.activeSelf || hud.joystick.activeSelf);
		Host.Run(1.9f);
		Assert.False(hud.pinCounter.gameObject.activeSelf);
		Assert.Empty(Host.soundsPlayed);
		string[] seen = new string[3];
		// Samples are taken at 2.5 s, 3.5 s and 4.5 s after StartCountdown.
		for (int i = 0; i < 3; i++)
		{
			Host.Run(i == 0 ? 0.6f : 1f);
			Assert.True(hud.pinCounter.gameObject.activeSelf);
			seen[i] = hud.pinCounter.text + hud.referee.spriteName;
		}
		Assert.Equal(new[] { "1Referee_1", "2Referee_1", "3Referee_2" }, seen);
		Assert.Equal(new[] { pin }, Host.soundsPlayed);
		Host.Run(1f);
		Assert.False(hud.pinCounter.gameObject.activeSelf);
		hud.StopCountdown();
		Assert.Equal(new[] { pin, bell }, Host.soundsPlayed);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ComboBarRefillsPerFrameOnceStartedStopsUnderTheComboMenuAndDimsWhenTheEnemyIsNearlyOut()
	{
		Stage.Reset();
		ControllerScript.toggleSoundOnOff(false);
		Match();
		Host.Frames(10);
		Assert.Equal(0f, hud.playerComboBar.fillAmount);
		GameConstants.isGameStarted = true;
		Host.Frames(10, 0.1f);
		Assert.Equal(0.04f, hud.playerComboBar.fillAmount, 4);
		Assert.Equal(0.4f, hud.playerComboBar.color.a, 4);

		hud.ComboSelectionMenu();
		Assert.NotNull(GameObject.Find("ComboSelectionMenu(Clone)"));
		Assert.Equal(MenuManager.MenuState.COMBO_SELECTION, MenuManager.state);
		Assert.Equal(MenuManager.SubMenuState.GAME, MenuManager.subState);
		Assert.Equal(0f, Time.timeScale);
		Host.Frames(10);
		Assert.Equal(0.04f, hud.playerComboBar.fillAmount, 4);

		// The test restores timeScale itself, because the combo menu left it at 0.
		Time.timeScale = 1f;
		Host.Frames(250);
		Assert.Equal(1f, hud.playerComboBar.fillAmount);
		Assert.Equal(1f, hud.playerComboBar.color.a);
		GameConstants.enemyLife = 10.9f;
		Host.Frame();
		// Below 11 enemy life the full bar dims to 0.5 alpha, and at exactly 11 it is bright
		// again.
		Assert.Equal(0.5f, hud.playerComboBar.color.a);
		GameConstants.enemyLife = 11f;
		Host.Frame();
		Assert.Equal(1f, hud.playerComboBar.color.a);

		// Sound off: the pin still counts, silently.
		hud.StartCountdown();
		Host.Run(6f);
		Assert.Equal("3", hud.pinCounter.text);
		Assert.Empty(Host.soundsPlayed);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SubstituteButtonsShowTheOpponentsAndTakeTheSwappedOutOne()
	{
		Stage.Reset();
		GameConstants.SetSelectedEnemy(0, 2);
		GameConstants.SetSelectedEnemy(1, 5);
		GameConstants.Enemies_Life = new[] { 80f, 60f };
		Match();
		Assert.Equal(new[] { "A2", "A5" }, new[] { Sub(0, 0).sprite.name, Sub(1, 0).sprite.name });
		Assert.Equal(0.8f, Sub(0, 1).fillAmount, 4);
		Assert.Equal(0.6f, Sub(1, 1).fillAmount, 4);

		GameConstants.Enemies_Life[0] = 30f;
		GameConstants.Enemy_SelectedSubstitute = 2;
		GameConstants.Enemy_CurrentActive = 1;
		hud.UpdateEnemySubs();
		Assert.Equal("A2", Sub(1, 0).sprite.name);
		Assert.Equal(0.3f, Sub(1, 1).fillAmount, 4);
		// Only the inner Fill tracks life, and the LifeBar image itself stays full.
		Assert.Equal(1f, hud.enemySubButtons[1].transform.GetChild(1).GetComponent<Image>().fillAmount);
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// Every public GameObject field of TutorialMenuManager gets a child named after the field, so
	/// buttons, pointers and the instruction bar are all wired. playingCombo is set on the same
	/// object so the test can see the tutorial clear it.
	/// </summary>
	void Tutorial()
	{
		using (Host.Scene())
		{
			Stage.Add<Canvas>("HUD").tag = "HUD";
			Transform t = new GameObject("Tutorial").transform;
			tut = t.gameObject.AddComponent<TutorialMenuManager>();
			t.gameObject.AddComponent<ActionSwipeListener>().playingCombo = true;
			foreach (var f in typeof(TutorialMenuManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
				f.SetValue(tut, Stage.Child(f.Name, t));
			tut.instructionLabel = Stage.Add<Text>("Label", tut.InstructionBar.transform);
		}
	}

	/// <summary>
	/// After an action, "Great!!!" shows with all action buttons and the cross pointer hidden for
	/// about 3 s. Then the next prompt, its button and its pointer appear.
	/// </summary>
	void Next(GameObject button, GameObject pointer, string prompt)
	{
		Assert.Equal("Great!!!", tut.instructionLabel.text);
		Assert.False(tut.punchesButton.activeSelf || tut.kicksButton.activeSelf || tut.comboButton.activeSelf || tut.cutPunchesButton.activeSelf || tut.pointer_cutPunchesButton.activeSelf);
		Host.Run(2.9f);
		Assert.Equal("Great!!!", tut.instructionLabel.text);
		Host.Run(0.2f);
		Assert.Equal(prompt, tut.instructionLabel.text);
		Assert.True(button.activeSelf && pointer.activeSelf);
	}

	[Fact]
	public void TutorialPromptsJabKickCrossAndComboInTurnThenUnlocksAndGoesHome()
	{
		Stage.Reset();
		GameConstants.ComboCheck = true;
		Tutorial();
		Assert.False(GameObject.FindWithTag("HUD").GetComponent<Canvas>().enabled);
		Assert.False(tut.punchesButton.activeSelf || tut.kicksButton.activeSelf || tut.comboButton.activeSelf || tut.switchButton.activeSelf);
		Host.Run(3.9f);
		Assert.Equal("", tut.instructionLabel.text);
		Host.Run(0.2f);
		Assert.Equal(" Tap button to Perform a Jab or Hook", tut.instructionLabel.text);
		Assert.True(tut.punchesButton.activeSelf && tut.pointer_punchesButton.activeSelf);

		tut.JabPerformed();
		Next(tut.kicksButton, tut.pointer_kicksButton, "Tap this button to Perform Kick");
		tut.JabPerformed();
		Assert.Equal("Tap this button to Perform Kick", tut.instructionLabel.text);
		// SendMessage calls these handlers by name, the same way animation events or other
		// components would reach them.
		tut.SendMessage("KicksPerformed");
		Next(tut.cutPunchesButton, tut.pointer_cutPunchesButton, "Tap, To Perform a Cross Punch!");
		tut.SendMessage("CutPunchesPerformed");
		Next(tut.comboButton, tut.pointer_comboButton, "Tap, To Perform Combo!");
		tut.SendMessage("ComboPerformed");

		Host.Run(7.9f);
		Assert.Equal("Great!!!", tut.instructionLabel.text);
		Host.Run(0.2f);
		Assert.Equal("Thats it for NOW !!!", tut.instructionLabel.text);
		Assert.False(tut.GetComponent<ActionSwipeListener>().playingCombo || GameConstants.ComboCheck);
		Assert.False(GameConstants.isItemUnlocked("Tutorial"));
		Assert.Empty(Application.loadRequests);
		Host.Run(3f);
		Assert.True(tut == null);
		Assert.True(GameConstants.isItemUnlocked("Tutorial"));
		Assert.Equal(new[] { "MainMenu" }, Application.loadRequests);
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// Each wrestler prefab has a Hips and Spine chain, so the layer checks cover nested bones. The
	/// spawner's name and tag are parameters, because the tests expect different behaviour from
	/// different names and tags.
	/// </summary>
	EnemyInstantiationScript Ring(string name, string tag = "Untagged")
	{
		EnemyInstantiationScript ring;
		using (Host.Scene())
		{
			Stage.Add<LevelManager>("LevelManager");
			Stage.Add<PrefabsContainer>("PrefabsContainer").Wrestlers = Enumerable.Range(0, 10).Select(i =>
			{
				GameObject w = new GameObject("W" + i);
				Stage.Child("Spine", Stage.Child("Hips", w.transform).transform);
				return Host.Prefab(w);
			}).ToArray();
			ring = Stage.Add<EnemyInstantiationScript>(name);
			ring.tag = tag;
			for (int i = 0; i < 2; i++)
				ring.enemiesTransforms.Add(new EnemyInstantiationScript.EnemyTransform { position = new Vector3(i, 0, 0), scale = Vector3.one });
		}
		Host.Frames(1);
		return ring;
	}

	static string[] Names(EnemyInstantiationScript ring) { return ring.Enemies.Select(e => e.name).ToArray(); }

	/// <summary>
	/// Collects the distinct layers over every transform, including inactive ones.
	/// </summary>
	static int[] Layers(GameObject e) { return e.GetComponentsInChildren<Transform>(true).Select(b => b.gameObject.layer).Distinct().ToArray(); }

	[Fact]
	public void BothSelectedOpponentsSpawnInTheRingMarkedForThePlayersCastWithOnlyTheFirstActive()
	{
		Stage.Reset();
		GameConstants.SetSelectedEnemy(0, 3);
		GameConstants.SetSelectedEnemy(1, 7);
		EnemyInstantiationScript ring = Ring("PlayerEnemyIA");
		Assert.Equal(new[] { "W3(Clone)", "W7(Clone)" }, Names(ring));
		Assert.True(ring.Enemies[0].activeSelf);
		Assert.False(ring.Enemies[1].activeSelf);
		Assert.Equal(new Vector3(1, 0, 0), ring.Enemies[1].transform.localPosition);
		Assert.All(ring.Enemies, e => Assert.Equal(new[] { LayerMask.NameToLayer("Enemy") }, Layers(e)));
		Assert.Same(ring.Enemies, LevelManager.instance.Enemies);
		Assert.Same(ring.Enemies, GameConstants.Enemies);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SubstitutesAreNamedBySlotAndTutorialOpponentsComeFromWrestlersFourToNine()
	{
		Stage.Reset();
		GameConstants.SetSelectedEnemy(0, 3);
		EnemyInstantiationScript subs = Ring("SecondaryEnemy");
		Assert.Equal(new[] { "P1", "P2" }, Names(subs));
		Assert.False(subs.Enemies[0].activeSelf);
		Assert.True(subs.Enemies[1].activeSelf);
		Assert.Same(subs.Enemies, LevelManager.instance.Enemy_Substitutes);
		Assert.Empty(LevelManager.instance.Enemies);
		Assert.Empty(GameConstants.Enemies);
		Assert.Equal(new[] { 0 }, Layers(subs.Enemies[1]));

		Random.InitState(7);
		int[] drawn = Enumerable.Range(0, 12).SelectMany(i =>
		{
			Stage.Reset();
			GameConstants.mode = GameConstants.GameMode.TUTORIAL;
			EnemyInstantiationScript ring = Ring("SecondaryEnemy", i == 0 ? "EntrancePlayer" : "Untagged");
			Assert.Equal(i == 0 ? 0 : 2, GameConstants.Enemies.Count);
			Assert.False(ring.Enemies[1].activeSelf);
			// n[1] - '0' turns the digit after "W" into the wrestler index, so "W7(Clone)" gives
			// 7.
			return Names(ring).Select(n => n[1] - '0');
		}).ToArray();
		Assert.Equal(new[] { 4, 5, 6, 7, 8, 9 }, drawn.Distinct().OrderBy(n => n));
		Assert.Empty(Host.errors);
	}
}
