/*
 * Tests cover the gym upgrade screen. Coins and stats are set in PlayerPrefs before Open builds
 * the screen, so the values it shows come from those saved entries. Open wires the labels and
 * sliders, a dialog for a shortfall, the versus and main menu prefabs, a music object with a click
 * sound and an AdController on an object tagged "UI". The tests check prices, coins, slider
 * values, saved stats and which menu back opens.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GymTests
{
	PlayerEfficiencyMenuListener gym;

	/// <summary>The gym screen and what it reaches: the prefabs (dialog, versus and main menus), the click sound and the
	/// ad controller on the object tagged UI.</summary>
	internal static PlayerEfficiencyMenuListener Open()
	{
		PlayerEfficiencyMenuListener gym;
		using (Host.Scene())
		{
			GameObject dialog = new GameObject("InsufficientAmountDialogue");
			InsufficientAmountDialogListener listener = dialog.AddComponent<InsufficientAmountDialogListener>();
			listener.descriptionLabel = Stage.Add<Text>("Description", dialog.transform);
			listener.neededCoinsLabel = Stage.Add<Text>("NeededCoins", dialog.transform);
			listener.alertBoxBody = Stage.Child("Body", dialog.transform);
			Host.Prefab(dialog);
			PrefabsContainer prefabs = Stage.Add<PrefabsContainer>("PrefabsContainer");
			prefabs.InsufficientAmountDialogue = dialog;
			prefabs.VersusMenuPrefab = Host.Prefab(new GameObject("VersusMenu"));
			prefabs.MainMenuPrefab = Host.Prefab(new GameObject("MainMenu"));
			Transform screen = new GameObject("GymMenu").transform;
			gym = screen.gameObject.AddComponent<PlayerEfficiencyMenuListener>();
			gym.totalCoins = Stage.Add<UILabel>("TotalCoins", screen);
			gym.buyStaminaLabel = Stage.Add<UILabel>("Price", Stage.Child("BuyStamina", screen).transform);
			gym.buyDefenceLabel = Stage.Add<UILabel>("Price", Stage.Child("BuyDefence", screen).transform);
			gym.buyStrengthLabel = Stage.Add<UILabel>("Price", Stage.Child("BuyStrength", screen).transform);
			gym.player_current_staminaValue = Stage.Add<UILabel>("Stamina", screen);
			gym.player_current_defenseValue = Stage.Add<UILabel>("Defence", screen);
			gym.player_current_strengthValue = Stage.Add<UILabel>("Strength", screen);
			gym.currentStamina = Stage.Add<UISlider>("CurrentStamina", screen);
			gym.nextStamina = Stage.Add<UISlider>("NextStamina", screen);
			gym.currentDefense = Stage.Add<UISlider>("CurrentDefence", screen);
			gym.nextDefense = Stage.Add<UISlider>("NextDefence", screen);
			gym.currentStrength = Stage.Add<UISlider>("CurrentStrength", screen);
			gym.nextStrength = Stage.Add<UISlider>("NextStrength", screen);
			GameObject music = new GameObject("BackgroundMusic");
			music.AddComponent<AudioSource>();
			music.AddComponent<BackgroundMusicController>().buttonClickSound = new AudioClip { name = "click" };
			// The AdController is placed on an object tagged "UI", which is the tag this screen's
			// setup finds it by.
			new GameObject("AdController") { tag = "UI" }.AddComponent<AdController>();
		}
		// Two frames pass so the screen has read the saved coins and stats before the test looks
		// at it.
		Host.Frames(2);
		return gym;
	}

	[Fact]
	public void BuyingStaminaChargesThePriceOfItsLevelAndSavesTheRaisedStat()
	{
		Stage.Reset();
		GameConstants.updateCoins(1000);
		PlayerPrefs.SetFloat("playerStamina", 40f);
		gym = Open();
		int price = itemsPriceMenu.playerGymUpgradeLevel[5];
		Assert.Equal("40", gym.player_current_staminaValue.text);
		Assert.Equal(string.Empty + price, gym.buyStaminaLabel.text);

		gym.increaseStaminaButton();
		Host.Run(1f);

		Assert.Equal(1000 - price, GameConstants.getCoins());
		Assert.Equal("50", gym.player_current_staminaValue.text);
		Assert.Equal(string.Empty + (1000 - price), gym.totalCoins.text);
		Assert.Null(GameObject.Find("InsufficientAmountDialogue(Clone)"));
		Assert.Empty(Host.errors);

		Stage.Reset(false);
		gym = Open();
		Assert.Equal("50", gym.player_current_staminaValue.text);
	}

	[Fact]
	public void StartShowsSlidersAndRemovesTheBuyControlOfAStatAtTheCap()
	{
		Stage.Reset();
		GameConstants.updateCoins(1000);
		PlayerPrefs.SetFloat("playerStamina", 80f);
		PlayerPrefs.SetFloat("playerDefence", 90f);
		gym = Open();
		Transform buyStamina = gym.buyStaminaLabel.transform.parent;
		Assert.Equal(0.8f, gym.currentStamina.value, 3);
		Assert.Equal(0.9f, gym.nextStamina.value, 3);
		Assert.Equal("600", gym.buyStaminaLabel.text);
		Assert.Equal("90", gym.player_current_defenseValue.text);
		Assert.True(gym.buyDefenceLabel == null);
		Assert.Equal(0.4f, gym.currentStrength.value, 3);
		Assert.Equal(0.5f, gym.nextStrength.value, 3);
		Assert.Equal("250", gym.buyStrengthLabel.text);

		gym.increaseStaminaButton();
		Host.Frame();
		Assert.Equal(400, GameConstants.getCoins());
		Assert.Equal("90", gym.player_current_staminaValue.text);
		Assert.Equal(0.9f, gym.currentStamina.value, 3);
		Assert.True(buyStamina == null);
		Assert.Equal(90f, PlayerPrefs.GetFloat("playerStamina"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void BackGoesToVersusFromStrengthSelectionClosesInAMatchElseGoesToTheMainMenu()
	{
		Stage.Reset();
		MenuManager.subState = MenuManager.SubMenuState.STRENGTH_MENU;
		Assert.Equal("VersusMenu(Clone)", Back());
		Stage.Reset();
		ControllerScript.LoadGamePlayScene();
		Assert.Null(Back());
		Stage.Reset();
		MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
		Assert.Equal("MainMenu(Clone)", Back());
		Assert.Equal(MenuManager.MenuState.MAIN_MENU, MenuManager.state);
		Assert.Empty(Host.errors);
	}

	/// <summary>Taps back on a new gym, checks the gym is gone and names the menu it opened.</summary>
	string Back()
	{
		gym = Open();
		gym.BackButtonClicked();
		Host.Frame();
		Assert.True(gym == null);
		// Versus is checked before the main menu and the first match wins.
		foreach (string menu in new[] { "VersusMenu(Clone)", "MainMenu(Clone)" })
			if (GameObject.Find(menu) != null) return menu;
		return null;
	}
}
