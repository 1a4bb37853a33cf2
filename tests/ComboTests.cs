/*
 * Tests cover the opponent-selection screen and the combo-selection screen. Each screen is built
 * in a fresh scene, its public handlers are called, and the test checks coins, saved game
 * constants, spawned objects and which menu prefab was cloned. Container registers the prefabs
 * both screens share. Versus and Combos build their screen inside Host.Scene and then step two
 * frames, so setup has run before a test calls anything. Each test starts with Stage.Reset. Where
 * a test wants to see saved values return, it calls Stage.Reset(false) and builds the screen a
 * second time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GC = GameConstants;

public class ComboTests
{
	/// <summary>
	/// Each test rebuilds these handles, so they always point at objects in the current test's
	/// scene.
	/// </summary>
	SelectEnemyPlayerScript versus;
	HeaderMenuListener header;
	Transform menuPlayers;
	PrefabsContainer prefabs;
	ComboSelectionMenuManager combos;
	ComboTutorialManager tutorial;

	/// <summary>
	/// Unity names an instantiated prefab with a "(Clone)" suffix. A null result therefore means
	/// that menu or dialog is not open.
	/// </summary>
	static GameObject Clone(string name) { return GameObject.Find(name + "(Clone)"); }

	/// <summary>
	/// Registers the prefabs both screens need. The dialog gets its two labels and body attached
	/// before it becomes a prefab, so every copy a buy handler spawns has a NeededCoins text to
	/// read. The menu prefabs are bare named objects, because the tests only check that they were
	/// instantiated.
	/// </summary>
	void Container()
	{
		prefabs = Stage.Add<PrefabsContainer>("PrefabsContainer");
		GameObject dialog = new GameObject("Dialog");
		InsufficientAmountDialogListener listener = dialog.AddComponent<InsufficientAmountDialogListener>();
		listener.descriptionLabel = Stage.Add<Text>("Description", dialog.transform);
		listener.neededCoinsLabel = Stage.Add<Text>("NeededCoins", dialog.transform);
		listener.alertBoxBody = Stage.Child("Body", dialog.transform);
		prefabs.InsufficientAmountDialogue = Host.Prefab(dialog);
		prefabs.MainMenuPrefab = Host.Prefab(new GameObject("MainMenu"));
		prefabs.mapMenu = Host.Prefab(new GameObject("MapMenu"));
		prefabs.clashModeMenu = Host.Prefab(new GameObject("ClashMenu"));
		prefabs.ComboSelectionMenu = Host.Prefab(new GameObject("ComboMenu"));
	}

	void Versus()
	{
		using (Host.Scene())
		{
			Container();
			// Twenty wrestler prefabs and twenty avatar sprites are numbered from 1, so enemy
			// index i spawns "Wrestler" + (i + 1). For example, the map test's indices 10 and 11
			// come back as Wrestler11 and Wrestler12.
			prefabs.Wrestlers = Enumerable.Range(1, 20).Select(i => Host.Prefab(new GameObject("Wrestler" + i, typeof(Animator)))).ToArray();
			prefabs.playerAvatars = Enumerable.Range(1, 20).Select(i => new Sprite { name = "Face" + i }).ToArray();
			// The box prefab carries a disabled TweenRotation. The first test sees a spawned box
			// start near -20 degrees of yaw and settle at the slot's 30 degrees about a second
			// later.
			GameObject box = new GameObject("Box", typeof(TweenRotation), typeof(Animator));
			box.GetComponent<TweenRotation>().enabled = false;
			prefabs.ParentBoxerPrefab = Host.Prefab(box);

			header = Stage.Header(prefabs.playerAvatars);

			menuPlayers = new GameObject("MenuPlayers").transform;
			// Tags match by exact text, so this object carries the tag string exactly as written.
			new GameObject("OpponentTeam").tag = "OponentTeam";
			Transform root = new GameObject("VersusMenu").transform;
			versus = Stage.Add<SelectEnemyPlayerScript>("Versus", root);
			versus.gameObject.AddComponent<Animator>();
			versus.MenuPlayers = menuPlayers.gameObject;
			versus.team2Name = Stage.Add<Text>("Team2", root);
			// Two opponent slots: slot i sits at x = 3 * i with a yaw of 30. The second opponent's
			// box is therefore expected at (3, 0, 0).
			for (int i = 0; i < 2; i++)
				versus.enemiesTransforms.Add(new SelectEnemyPlayerScript.CustomTransform { position = new Vector3(3 * i, 0, 0), rotation = new Vector3(0, 30, 0), scale = Vector3.one });
		}
		Host.Frames(2);
	}

	/// <summary>
	/// Returns the enemy's stats in the order defence, stamina, strength, quickness, which is the
	/// order of every expected array below.
	/// </summary>
	static float[] EnemyStats()
	{
		return new[] { GC.ENEMY_DEFENCE_VALUE, GC.ENEMY_STAMINA_VALUE, GC.ENEMY_STRENGTH_VALUE, GC.ENEMY_QUICKNESS_VALUE };
	}

	[Fact]
	public void VersusInMapMatchSpawnsTheLevelsOpponentsAndStartOpensComboSelection()
	{
		Stage.Reset();
		GC.mode = GC.GameMode.MAP_MATCH;
		GC.MapLevelNo = 5;
		Versus();
		versus.OnShow();
		Host.Frame();

		// A second OnShow still leaves two boxes under the first MenuPlayers child, so showing
		// again does not stack a second set of opponents.
		versus.OnShow();
		Host.Frame();
		Transform opponents = menuPlayers.GetChild(0);
		Assert.Equal(2, opponents.childCount);
		Transform box0 = opponents.GetChild(0), box1 = opponents.GetChild(1);
		Assert.Equal("Wrestler11(Clone)", box0.GetChild(0).name);
		Assert.Equal("Wrestler12(Clone)", box1.GetChild(0).name);
		Assert.Equal(new[] { 10, 11 }, new[] { GC.GetSelectedEnemy(0), GC.GetSelectedEnemy(1) });
		Assert.Equal(new[] { 40f, 40f, 40f, 70f }, EnemyStats());
		Assert.Equal(2, menuPlayers.GetChild(1).childCount);
		// DeltaAngle(current, -20) lies in [-2, 0] only when the yaw is between -20 and -18
		// degrees, so the box has just begun turning.
		Assert.InRange(Mathf.DeltaAngle(box1.localEulerAngles.y, -20f), -2f, 0f);
		Host.Run(1.1f);
		Assert.Equal(30f, box1.localEulerAngles.y, 2);
		Assert.Equal(new Vector3(3, 0, 0), box1.localPosition);

		// The boxes are destroyed, yet "opponents" must survive, because the next OnShow refills
		// that same transform. Only one child remains under MenuPlayers.
		versus.OnHide();
		Host.Frame();
		// Unity overloads == so that destroyed objects compare equal to null. Assert.Null would
		// not detect destruction, because the C# reference itself is still set.
		Assert.True(box0 == null && box1 == null);
		Assert.Equal(1, menuPlayers.childCount);
		versus.OnShow();
		Host.Frame();
		Assert.Equal(2, opponents.childCount);

		// Start opens the combo menu with state COMBO_SELECTION and sub-state VERSUS, and destroys
		// the versus screen.
		versus.startMatchButtonClicked();
		Host.Frame();
		Assert.NotNull(Clone("ComboMenu"));
		Assert.Equal(MenuManager.MenuState.COMBO_SELECTION, MenuManager.state);
		Assert.Equal(MenuManager.SubMenuState.VERSUS, MenuManager.subState);
		Assert.True(versus == null);
		Assert.Empty(Host.errors);
	}
	[Fact]
	public void VersusStatsFollowTheClashMatchOrTheFirstEnemyAndStartHandsOnTheOpponents()
	{
		Stage.Reset();
		GC.mode = GC.GameMode.CLASHMODE;
		ClashConstants.matchNumber = 2;
		GC.SetSelectedEnemy(0, 6);
		GC.SetSelectedEnemy(1, 7);
		Versus();
		versus.OnShow();
		Host.Frame();
		Assert.Equal("Wrestler8(Clone)", menuPlayers.GetChild(0).GetChild(1).GetChild(0).name);
		Assert.Equal(new[] { 90f, 85f, 90f, 75f }, EnemyStats());

		Stage.Reset();
		GC.mode = GC.GameMode.VERSUS;
		ControllerScript.team2 = 5;
		ControllerScript.secTeam2 = 7;
		Versus();
		versus.OnShow();
		Host.Frame();
		Assert.Equal(2, GC.GetSelectedEnemy(0));
		Assert.Equal(new[] { 30f, 40f, 35f, 40f }, EnemyStats());
		Assert.Equal("Night Hawk", versus.team2Name.text);
		versus.DestroyEnemyPlayers();
		Host.Frame();
		Assert.Equal(0, menuPlayers.GetChild(0).childCount);
		// Both teams are zeroed before start. Reading 5 and 7 afterwards shows that start writes
		// the pair back from what the screen loaded when it was shown.
		ControllerScript.team2 = ControllerScript.secTeam2 = 0;
		versus.startMatchButtonClicked();
		Assert.Equal(new[] { 5, 7 }, new[] { ControllerScript.team2, ControllerScript.secTeam2 });
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BuyingAnOpponentChargesItsPriceOrOpensTheDialogWithTheShortfall()
	{
		Stage.Reset();
		ControllerScript.team2 = 5;
		GC.updateCoins(600);
		Versus();
		versus.OnShow();
		versus.buyButtonClicked();
		Host.Frame();
		Assert.Equal(100, GC.getCoins());
		Assert.True(GC.isItemUnlocked("Opponent_5"));
		Assert.Equal("100", header.coinsLabel.text);
		Assert.Null(Clone("Dialog"));

		versus.buyButtonClicked();
		Host.Frame();
		Assert.Equal(100, GC.getCoins());
		Assert.Equal("400", Clone("Dialog").transform.Find("NeededCoins").GetComponent<Text>().text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BackReopensTheMenuOfTheMode()
	{
		string[] menus = { "MainMenu", "MapMenu", "ClashMenu", "SuddenDeathTournament", "CountrySelectionMenu", "wcGroupStage" };
		string[] expected = { "MainMenu", "MapMenu", "ClashMenu", "MainMenu", "SuddenDeathTournament", "CountrySelectionMenu", "wcGroupStage", null };
		for (int m = 0; m < expected.Length; m++)
		{
			Stage.Reset();
			// The last three menus are loaded by path from Resources rather than from
			// PrefabsContainer, so they are registered under "Menus/" before each build.
			foreach (string name in menus.Skip(3)) Resources.Register("Menus/" + name, new GameObject(name));
			GC.mode = (GC.GameMode)m;
			Versus();
			GC.updateCoins(77);
			versus.backButtonClicked();
			Host.Frame();
			// The left side yields either the single expected name or nothing at all. The right
			// side lists every menu that was actually cloned. Together they require exactly that
			// menu and no other.
			Assert.Equal(expected.Where((e, i) => i == m && e != null), menus.Where(n => Clone(n) != null));
			Assert.True(versus == null);
			Assert.Equal("77", header.coinsLabel.text);
			// The static resetDailyChallenge flag must be set after back in daily-challenge mode
			// and clear in every other mode.
			Assert.Equal(GC.mode == GC.GameMode.DAILY_CHALLENGE, SelectEnemyPlayerScript.resetDailyChallenge);
			Assert.Empty(Host.errors);
		}
	}
	/// <summary>
	/// SetParent with worldPositionStays false keeps the child's local transform at its defaults,
	/// so it sits at the parent's origin.
	/// </summary>
	static GameObject Ui(string name, Transform parent, params System.Type[] types)
	{
		GameObject go = new GameObject(name, types);
		go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>
	/// The inventory item prefab has Name, a Remove button with Text, and Counts. Each of the ten
	/// combo entries and each of the ten locks gets a child Text, and lock i pairs with combo i.
	/// The tutorial is given the same container, add button, price display and inventory that the
	/// manager uses, so both act on the same objects.
	/// </summary>
	void Combos()
	{
		using (Host.Scene())
		{
			Container();
			GameObject item = new GameObject("Item", typeof(InventoryItem));
			item.GetComponent<InventoryItem>().name = Ui("Name", item.transform, typeof(Text)).GetComponent<Text>();
			Ui("Text", Ui("Remove", item.transform, typeof(Button)).transform, typeof(Text));
			item.GetComponent<InventoryItem>().counts = Ui("Counts", item.transform, typeof(Text)).GetComponent<Text>();
			prefabs.InventoryComboItem = Host.Prefab(item);
			new GameObject("Music", typeof(AudioSource), typeof(BackgroundMusicController));

			Transform root = new GameObject("ComboSelection").transform;
			combos = root.gameObject.AddComponent<ComboSelectionMenuManager>();
			Transform origin = Ui("Origin", root).transform;
			combos.combosContainer = Ui("Combos", origin);
			combos.Locks = new GameObject[10];
			for (int i = 0; i < 10; i++)
			{
				Ui("Label", Ui("Combo" + i, combos.combosContainer.transform, typeof(Image), typeof(Button)).transform, typeof(Text));
				combos.Locks[i] = Ui("Lock" + i, root, typeof(RectTransform));
				Ui("Text", combos.Locks[i].transform, typeof(Text));
			}
			combos.addToInventoryButton = Ui("Add", origin, typeof(TweenScale));
			combos.priceDisplayer = Ui("Price", origin);
			combos.myInventory = Ui("Inventory", origin, typeof(Animator));
			combos.inventoryContainer = Ui("Content", combos.myInventory.transform);
			Ui("Header", combos.inventoryContainer.transform);
			combos.combosPanel = Ui("CombosPanel", origin, typeof(Animator));
			combos.showCombosButton = Ui("ShowCombos", origin);
			combos.showInventoryButton = Ui("ShowInventory", origin);
			combos.startMatchButton = Ui("StartMatch", origin, typeof(Animator));
			combos.selectionSprite = Ui("Selection", origin);
			combos.comboNameDisplayer = Ui("ComboName", origin, typeof(Text)).GetComponent<Text>();
			combos.inventoryRemainingCombos = Ui("Remaining", origin, typeof(Text)).GetComponent<Text>();
			combos.mainCombosScrollBar = Ui("Scroll", origin, typeof(Scrollbar)).GetComponent<Scrollbar>();
			combos.player1 = new GameObject("Player1", typeof(Animator)).transform;
			combos.player2 = new GameObject("Player2", typeof(Animator)).transform;
			// Player2 starts 3 units from player1. The attack test expects them to end 1.2 apart.
			combos.player2.position = new Vector3(3, 0, 0);

			combos.combosTutorialManager = Ui("Tutorial", root, typeof(ComboTutorialManager));
			tutorial = combos.combosTutorialManager.GetComponent<ComboTutorialManager>();
			tutorial.combosContainer = combos.combosContainer;
			tutorial.addButton = combos.addToInventoryButton;
			tutorial.priceDisplayer = combos.priceDisplayer;
			tutorial.itemsContainer = combos.myInventory;
			tutorial.originToMoveTo = origin.gameObject;
			tutorial.tutorialPanel = Ui("Panel", tutorial.transform);
			tutorial.combosPointer = Ui("CombosPointer", tutorial.transform);
			tutorial.addPointer = Ui("AddPointer", tutorial.transform);
			tutorial.inventoryPointer = Ui("InventoryPointer", tutorial.transform);
			tutorial.descriptionText = Ui("Description", tutorial.transform, typeof(Text)).GetComponent<Text>();
		}
		Host.Frames(2);
	}

	string[] Inventory()
	{
		// Skips the first child, which is the "Header" placed under the inventory content. Each
		// remaining item is written as name "x" counts, for example "1x1".
		return combos.inventoryContainer.transform.Cast<Transform>().Skip(1).Select(t => t.name + "x" + t.GetComponent<InventoryItem>().counts.text).ToArray();
	}

	[Fact]
	public void CombosAreBoughtIntoACappedInventoryThatBackSavesAndANewMenuRestores()
	{
		Stage.Reset();
		MenuManager.subState = MenuManager.SubMenuState.MAIN_MENU;
		Combos();
		Assert.Equal(new[] { "0x1" }, Inventory());
		Assert.Equal(500, GC.getCoins());
		Assert.Equal("1 / 3", combos.inventoryRemainingCombos.text);

		combos.BuyCombo();
		Host.Frame();
		Assert.Equal(400, GC.getCoins());
		Assert.False(combos.combosList[1].activeSelf);
		Assert.Equal(new[] { "0x1", "1x1" }, Inventory());
		Assert.Equal("2 / 3", combos.inventoryRemainingCombos.text);
		Assert.True(combos.addToInventoryButton.activeSelf);

		combos.BuyCombo();
		Assert.Equal(300, GC.getCoins());
		Assert.Equal("3 / 3", combos.inventoryRemainingCombos.text);
		// At 3 / 3 the add button is hidden. About two seconds later the inventory and combo
		// panels receive their Hide triggers, and about a second after that both show buttons
		// appear.
		Assert.False(combos.addToInventoryButton.activeSelf);
		Host.Run(1.9f);
		Assert.False(combos.myInventory.GetComponent<Animator>().IsTriggerSet("Hide"));
		Host.Run(0.2f);
		Assert.True(combos.myInventory.GetComponent<Animator>().IsTriggerSet("Hide"));
		Assert.True(combos.combosPanel.GetComponent<Animator>().IsTriggerSet("Hide"));
		Host.Run(1.1f);
		Assert.True(combos.showCombosButton.activeSelf && combos.showInventoryButton.activeSelf);

		combos.BackButton();
		Host.Frame();
		Assert.True(combos == null);
		Assert.NotNull(Clone("MainMenu"));
		// Slot 1 is saved as JSON with counts, name and comboNumber. Slot 3 is never filled, so it
		// reads back as empty.
		Assert.Equal("{\"counts\":1,\"name\":\"HU\",\"comboNumber\":1}", GC.GetCombo(1));
		Assert.Equal(string.Empty, GC.GetCombo(3));

		Stage.Reset(false);
		MenuManager.subState = MenuManager.SubMenuState.MAIN_MENU;
		Combos();
		Assert.Equal(new[] { "0x1", "1x1", "2x1" }, Inventory());
		Assert.Equal("3 / 3", combos.inventoryRemainingCombos.text);
		Assert.Equal(300, GC.getCoins());
		Assert.Empty(Host.errors);
	}
	[Fact]
	public void ShortOfCoinsOneDialogOpensAndNothingIsBought()
	{
		Stage.Reset();
		GC.updateCoins(0);
		Combos();
		Assert.Equal(new[] { "0x1" }, Inventory());
		GC.updateCoins(99);
		combos.BuyCombo();
		combos.BuyCombo();
		Host.Frame();
		Assert.Equal(99, GC.getCoins());
		Assert.Equal(new[] { "0x1" }, Inventory());
		Assert.True(combos.combosList[1].activeSelf);

		Clone("Dialog").GetComponent<InsufficientAmountDialogListener>().closeButtonClicked();
		Host.Frame();
		Assert.Null(Clone("Dialog"));
		combos.BuyCombo();
		Host.Frame();
		Assert.NotNull(Clone("Dialog"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void FinishedLevelsUnlockCombosAndRaiseTheCapAndSavedCountsComeBack()
	{
		Stage.Reset();
		for (int n = 1; n <= 4; n++) GC.unlockItem("1_Level_" + n);
		GC.SelectCombo(0, "{\"counts\":2,\"name\":\"SX\",\"comboNumber\":3}");
		GC.SelectCombo(1, "{\"counts\":1,\"name\":\"BS\",\"comboNumber\":9}");
		Combos();
		Assert.Equal(new[] { "3x2", "9x1" }, Inventory());
		Assert.Equal(4, GC.TotalAllowedCombos);
		Assert.Equal(new[] { false, false, false, false, false, false, true, true, true, true }, combos.Locks.Select(l => l.activeSelf));
		Assert.Equal("Complete Level 4", combos.Locks[6].GetComponentInChildren<Text>().text);
		Assert.False(combos.combosList[6].GetComponent<Button>().interactable);
		Assert.True(combos.combosList[5].GetComponent<Button>().interactable);

		combos.SaveEssentialData();
		Assert.Equal("{\"counts\":2,\"name\":\"SX\",\"comboNumber\":3}", GC.GetCombo(0));
		// A count of 2 expands into two entries, so combo 3 appears twice before combo 9.
		Assert.Equal(new[] { 3, 3, 9 }, GC.SelectedCombos);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ATappedComboPlaysOnTheFightersInTheMainMenuAndOnlyMovesTheCursorInAMatch()
	{
		Stage.Reset();
		GC.unlockItem("ComboTutorial");
		MenuManager.subState = MenuManager.SubMenuState.MAIN_MENU;
		Combos();
		Animator attacker = combos.player1.GetComponent<Animator>(), target = combos.player2.GetComponent<Animator>();
		// The checks below show player1 still moved at 1.3 s and back at the origin by 1.5 s,
		// after this Combo state.
		attacker.SetCurrentState("Combo", 1.5f);
		combos.Attack(2);
		Host.Frame();
		Assert.Equal(2f, attacker.GetFloat("AttackNum"));
		Assert.Equal(2f, target.GetFloat("ImpactNum"));
		Assert.True(attacker.IsTriggerSet("Attack_") && target.IsTriggerSet("Impact_"));
		Assert.Equal(1.2f, Vector3.Distance(combos.player1.position, combos.player2.position), 3);
		Assert.Equal("Body Slam", combos.comboNameDisplayer.text);
		Host.Run(1.3f);
		Assert.NotEqual(Vector3.zero, combos.player1.position);
		Host.Run(0.2f);
		Assert.Equal(Vector3.zero, combos.player1.position);

		Stage.Reset(false);
		MenuManager.subState = MenuManager.SubMenuState.GAME;
		Combos();
		combos.Attack(1);
		Host.Frame();
		Assert.False(combos.player1.gameObject.activeSelf);
		Assert.False(combos.player1.GetComponent<Animator>().IsTriggerSet("Attack_"));
		Assert.Equal(1, combos.comboNumber);
		Assert.Equal("Hook Uppercut", combos.comboNameDisplayer.text);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheTutorialWalksAFirstVisitThroughChooseAddInventoryAndExitOnly()
	{
		Stage.Reset();
		MenuManager.subState = MenuManager.SubMenuState.MAIN_MENU;
		Combos();
		// Joins the names of the active pointers, giving "" when none is shown.
		System.Func<string> pointing = () => string.Join(",", new[] { tutorial.combosPointer, tutorial.addPointer, tutorial.inventoryPointer }.Where(g => g.activeSelf).Select(g => g.name));
		Assert.Equal("CombosPointer", pointing());
		Assert.Equal("Select any combo from the list", tutorial.descriptionText.text);
		Host.Run(2f);

		combos.player1.GetComponent<Animator>().SetCurrentState("Combo", 1.5f);
		combos.Attack(1);
		Host.Run(0.3f);
		Assert.False(tutorial.tutorialPanel.activeSelf);
		Assert.Equal("", pointing());
		Host.Run(1.2f);
		Assert.True(tutorial.tutorialPanel.activeSelf);
		Assert.Equal("AddPointer", pointing());
		Assert.Equal("Click button to add combo for its price", tutorial.descriptionText.text);

		combos.BuyCombo();
		Assert.Equal("InventoryPointer", pointing());
		Assert.Equal("Combo is added to your inventory", tutorial.descriptionText.text);
		combos.Attack(2);
		Host.Run(0.3f);
		tutorial.PointAddButton();
		Assert.True(tutorial.tutorialPanel.activeSelf && tutorial.priceDisplayer.activeSelf && combos.myInventory.activeSelf);

		tutorial.ExitTutorial();
		Assert.Equal(ComboSelectionMenuManager.ComboMenuStates.Default, ComboSelectionMenuManager.state);
		Host.Run(4.9f);
		Assert.True(tutorial.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.False(tutorial.gameObject.activeSelf);
		Assert.Empty(Host.errors);

		Stage.Reset(false);
		Combos();
		Assert.False(tutorial.gameObject.activeSelf);
		Assert.Equal(ComboSelectionMenuManager.ComboMenuStates.Default, ComboSelectionMenuManager.state);
	}
}
