using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GymTests
{
	PlayerEfficiencyMenuListener gym;
	GameObject dialog;

	void Open()
	{
		using (Host.Scene())
		{
			dialog = new GameObject("InsufficientAmountDialogue");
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
		}
		Host.Frames(2);
	}

	[Fact]
	public void BuyingStaminaChargesThePriceOfItsLevelAndSavesTheRaisedStat()
	{
		Stage.Reset();
		GameConstants.updateCoins(1000);
		PlayerPrefs.SetFloat("playerStamina", 40f);
		Open();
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
		Open();
		Assert.Equal("50", gym.player_current_staminaValue.text);
	}
}
