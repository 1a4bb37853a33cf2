// The start: does Unity's part for the gym screen and nothing more. It builds the screen as the scene holds it,
// runs frames, taps buy-stamina once and prints what the player now has. PlayerPrefs persist between runs.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Creates a named object, adds component T and returns it; SetParent with false keeps the
	/// local transform at its defaults under the parent, and a null parent leaves the object at the
	/// scene root.
	/// </summary>
	static T Add<T>(string name, Transform parent) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	static void Main()
	{
		// Declared outside the using block so the screen stays reachable for the tap and the reads
		// after it.
		PlayerEfficiencyMenuListener gym;
		using (Host.Scene())
		{
			GameObject dialog = new GameObject("InsufficientAmountDialogue");
			InsufficientAmountDialogListener listener = dialog.AddComponent<InsufficientAmountDialogListener>();
			listener.descriptionLabel = Add<Text>("Description", dialog.transform);
			listener.neededCoinsLabel = Add<Text>("NeededCoins", dialog.transform);
			listener.alertBoxBody = new GameObject("Body");
			listener.alertBoxBody.transform.SetParent(dialog.transform, false);
			Host.Prefab(dialog);
			Add<PrefabsContainer>("PrefabsContainer", null).InsufficientAmountDialogue = dialog;
			Transform screen = new GameObject("GymMenu").transform;
			gym = screen.gameObject.AddComponent<PlayerEfficiencyMenuListener>();
			gym.totalCoins = Add<UILabel>("TotalCoins", screen);
			// Each stat gets a Buy child holding its price label, plus a value label and current
			// and next sliders under the screen; the if chain wires them into the screen's
			// matching fields.
			foreach (string stat in new[] { "Stamina", "Defence", "Strength" })
			{
				Transform buy = new GameObject("Buy" + stat).transform;
				buy.SetParent(screen, false);
				UILabel price = Add<UILabel>("Price", buy);
				UILabel value = Add<UILabel>("Value", screen);
				UISlider current = Add<UISlider>("Current" + stat, screen), next = Add<UISlider>("Next" + stat, screen);
				if (stat == "Stamina") { gym.buyStaminaLabel = price; gym.player_current_staminaValue = value; gym.currentStamina = current; gym.nextStamina = next; }
				if (stat == "Defence") { gym.buyDefenceLabel = price; gym.player_current_defenseValue = value; gym.currentDefense = current; gym.nextDefense = next; }
				if (stat == "Strength") { gym.buyStrengthLabel = price; gym.player_current_strengthValue = value; gym.currentStrength = current; gym.nextStrength = next; }
			}
		}
		// Lets frames run before the first read, so whatever the screen sets up on its own is in
		// place.
		Host.Run(0.5f);
		Console.WriteLine("Before: coins " + GameConstants.getCoins() + ", stamina " + GameConstants.PLAYER_STAMINA_VALUE
			+ " (next costs " + gym.buyStaminaLabel.text + ")");

		// With no saved keys the run starts from 500 coins and 40 stamina, the GameConstants
		// defaults.
		gym.increaseStaminaButton();
		Host.Run(1f);

		// Unity names copies made by Instantiate with a "(Clone)" suffix, so this finds a spawned
		// dialog, not the template built above.
		GameObject opened = GameObject.Find("InsufficientAmountDialogue(Clone)");
		Console.WriteLine("Coins: " + GameConstants.getCoins());
		Console.WriteLine("Stamina: " + GameConstants.PLAYER_STAMINA_VALUE);
		Console.WriteLine("Defence: " + GameConstants.PLAYER_DEFENCE_VALUE);
		Console.WriteLine("Strength: " + GameConstants.PLAYER_STRENGTH_VALUE);
		Console.WriteLine(opened != null
			? "Insufficient-coins dialog opened: " + opened.GetComponent<InsufficientAmountDialogListener>().neededCoinsLabel.text + " coins needed"
			: "Insufficient-coins dialog: not opened");
		foreach (Exception e in Host.errors) Console.WriteLine("Script error: " + e);
	}
}
