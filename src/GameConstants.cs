using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game-wide state: the current mode, the player's saved data (coins, name, team, selected
/// fighters, gym stats, combos, levels) kept in PlayerPrefs, and the running match's values.
/// </summary>
public static class GameConstants
{
	public enum GameMode
	{
		VERSUS,
		MAP_MATCH,
		CLASHMODE,
		DAILY_CHALLENGE,
		SUDDEN_DEATH,
		LEAGUE,
		WORLDCUP,
		TUTORIAL
	}

	public enum WinStatus
	{
		NONE,
		WON,
		LOST
	}

	public enum EntranceModes
	{
		None,
		Dance,
		Car,
		Bike,
		Skateboard
	}

	public enum AdRewardStates
	{
		None,
		Insufficient
	}

	public static GameMode mode = GameMode.VERSUS;
	public static WinStatus winStatus = WinStatus.NONE;
	public static EntranceModes entranceMode = EntranceModes.None;
	public static AdRewardStates rewardCurrentState = AdRewardStates.None;

	// PlayerPrefs keys
	const string COINS_KEY = "coins";
	const string TEAM_KEY = "myTeam";
	const string SELECTED_PLAYER_KEY = "selectedPlayer_";
	const string SELECTED_ENEMY_KEY = "selectedEnemy_";
	const string STAMINA_KEY = "playerStamina";
	const string DEFENCE_KEY = "playerDefence";
	const string STRENGTH_KEY = "playerStrength";
	const string COMBO_KEY = "combo_";
	const string WORLDCUP_KEY = "worldCupProgress";
	const string SUDDEN_DEATH_KEY = "suddenDeathWinner";

	const int STARTING_COINS = 500;
	const float BASE_GYM_VALUE = 40f;

	/// <summary>
	/// A team of two fighters on each side.
	/// </summary>
	public static int TotalPlayers = 2;

	/// <summary>
	/// Languages in the order of the language menu's buttons.
	/// </summary>
	public static string[] lang = new string[] { "English", "French", "Chinese", "Arabic", "Spanish", "German", "Japanese", "Russian", "Italian", "Portuguese", "Korean" };

	#region player
	/// <summary>
	/// One-based wrestler id of team member i (0 or 1); defaults are wrestlers 1 and 2.
	/// </summary>
	public static int GetSelectedPlayer(int i)
	{
		return PlayerPrefs.GetInt(SELECTED_PLAYER_KEY + i, i + 1);
	}

	/// <summary>
	/// Zero-based wrestler index of opponent i; defaults are 0 and 1.
	/// </summary>
	public static int GetSelectedEnemy(int i)
	{
		return PlayerPrefs.GetInt(SELECTED_ENEMY_KEY + i, i);
	}

	public static void SetSelectedEnemy(int i, int value)
	{
		PlayerPrefs.SetInt(SELECTED_ENEMY_KEY + i, value);
		PlayerPrefs.Save();
	}

	public static int getCoins()
	{
		return PlayerPrefs.GetInt(COINS_KEY, STARTING_COINS);
	}

	public static void updateCoins(int coins)
	{
		PlayerPrefs.SetInt(COINS_KEY, coins);
		PlayerPrefs.Save();
	}

	public static string getPlayerName()
	{
		return PlayerPrefs.GetString("playerName", string.Empty);
	}

	public static int getPlayerAge()
	{
		return PlayerPrefs.GetInt("playerAge", 0);
	}

	public static int mySelectedTeam = 1;

	public static void loadMySelectedTeam()
	{
		mySelectedTeam = PlayerPrefs.GetInt(TEAM_KEY, 1);
	}

	/// <summary>
	/// Saves the team the profile screen put in ControllerScript.team1.
	/// </summary>
	public static void saveMySelectedTeam()
	{
		mySelectedTeam = ControllerScript.team1;
		PlayerPrefs.SetInt(TEAM_KEY, mySelectedTeam);
		PlayerPrefs.Save();
	}

	public static bool isItemUnlocked(string itemName)
	{
		return PlayerPrefs.GetInt(itemName, 0) == 1;
	}

	public static void unlockItem(string itemName)
	{
		PlayerPrefs.SetInt(itemName, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Coins the player is short of, shown by the insufficient-coins dialog.
	/// </summary>
	public static int neededCoins;
	#endregion

	#region tournaments
	public static int isSuddenMatchWinner = 0;
	public static int coinsToWinSuddenDeathTournament = 1000;

	public static void wcQuitAndResetStaticVariables()
	{
		PlayerPrefs.SetInt(WORLDCUP_KEY, 0);
		PlayerPrefs.Save();
	}

	public static void SuddenDeathQuitAndResetStaticVariables()
	{
		isSuddenMatchWinner = 0;
		PlayerPrefs.SetInt(SUDDEN_DEATH_KEY, 0);
		PlayerPrefs.Save();
	}

	public static void saveSuddenDeathTournament()
	{
		PlayerPrefs.SetInt(SUDDEN_DEATH_KEY, isSuddenMatchWinner);
		PlayerPrefs.Save();
	}
	#endregion

	#region gym
	public static float PLAYER_STAMINA_VALUE = BASE_GYM_VALUE;
	public static float PLAYER_DEFENCE_VALUE = BASE_GYM_VALUE;
	public static float PLAYER_STRENGTH_VALUE = BASE_GYM_VALUE;

	public static float ENEMY_DEFENCE_VALUE = BASE_GYM_VALUE;
	public static float ENEMY_STAMINA_VALUE = BASE_GYM_VALUE;
	public static float ENEMY_STRENGTH_VALUE = BASE_GYM_VALUE;
	public static float ENEMY_QUICKNESS_VALUE = BASE_GYM_VALUE;

	public static void LoadAllGymValues()
	{
		PLAYER_STAMINA_VALUE = PlayerPrefs.GetFloat(STAMINA_KEY, BASE_GYM_VALUE);
		PLAYER_DEFENCE_VALUE = PlayerPrefs.GetFloat(DEFENCE_KEY, BASE_GYM_VALUE);
		PLAYER_STRENGTH_VALUE = PlayerPrefs.GetFloat(STRENGTH_KEY, BASE_GYM_VALUE);
	}

	public static void setStamina()
	{
		PlayerPrefs.SetFloat(STAMINA_KEY, PLAYER_STAMINA_VALUE);
		PlayerPrefs.Save();
	}

	public static void setDefence()
	{
		PlayerPrefs.SetFloat(DEFENCE_KEY, PLAYER_DEFENCE_VALUE);
		PlayerPrefs.Save();
	}

	public static void setStrength()
	{
		PlayerPrefs.SetFloat(STRENGTH_KEY, PLAYER_STRENGTH_VALUE);
		PlayerPrefs.Save();
	}
	#endregion

	#region map
	/// <summary>
	/// One-based map level; the versus screen reads row MapLevelNo - 1 of CanvasManager.Enemies.
	/// </summary>
	public static int MapLevelNo = 1;
	public static int primEnemyNum;

	/// <summary>
	/// Number of map levels the selected player has finished: levels 1, 2, ... in a row whose
	/// item "[player]_Level_[n]" is unlocked (player 1's are "1_Level_1", "1_Level_2", ...).
	/// </summary>
	public static int GetLevels_ForSelectedPlayer()
	{
		int levels = 0;
		while (isItemUnlocked(LevelKey(levels + 1)))
		{
			levels++;
		}
		return levels;
	}

	/// <summary>
	/// Stars (0 to 3) saved for a level of the selected player under "[player]_Level_[n]_Stars".
	/// </summary>
	public static int GetStarsOfLevel_ForSelectedPlayer(int level)
	{
		int stars = PlayerPrefs.GetInt(LevelKey(level) + "_Stars", 0);
		if (stars < 0)
			stars = 0;
		if (stars > 3)
			stars = 3;
		return stars;
	}

	static string LevelKey(int level)
	{
		return GetSelectedPlayer(0) + "_Level_" + level;
	}
	#endregion

	#region match
	public static bool isGameStarted = false;
	public static float playerComboStamina = 0f;
	public static float enemyLife = 100f;
	public static float playerLife = 100f;
	public static float[] Enemies_Life = new float[] { 100f, 100f };
	/// <summary>
	/// One-based, like the HUD's substitute buttons.
	/// </summary>
	public static int Enemy_SelectedSubstitute = 1;
	public static int Enemy_CurrentActive = 1;
	public static GameObject priEnemy;
	public static List<GameObject> Enemies = new List<GameObject>();

	public static bool isSubsituted = false;
	public static bool substitueInProgress = false;
	public static bool enemyInSubstitute = false;
	public static bool enemyCanAttackWithWeapon = false;
	public static bool inTutorialAttackWithWeapon = false;
	public static bool inTutotialSubstitute = false;
	public static bool ComboCheck = false;

	/// <summary>
	/// Clears the substitution and weapon flags of the running match.
	/// </summary>
	public static void ResetNecessaryValues()
	{
		isSubsituted = false;
		substitueInProgress = false;
		enemyInSubstitute = false;
		enemyCanAttackWithWeapon = false;
	}
	#endregion

	#region combos
	public static int TotalAllowedCombos = 3;
	public static int CombosPrice = 100;

	public static string[] ComboNames = new string[] { "Jab Cross", "Hook Uppercut", "Body Slam", "Suplex", "Drop Kick", "Spinning Kick", "Headbutt Rush", "Elbow Drop", "Power Bomb", "Knockout Fury" };
	public static string[] ComboNamesAbreviations = new string[] { "JC", "HU", "BS", "SX", "DK", "SK", "HR", "ED", "PB", "KF" };
	/// <summary>
	/// A combo opens when the finished-level count is above its value; the first three are open
	/// from the start so the first cap of three can be filled.
	/// </summary>
	public static int[] CombosUnlock_AtLevel = new int[] { 0, 0, 0, 1, 2, 3, 4, 6, 8, 10 };
	/// <summary>
	/// Gap the attacker keeps from the other fighter while previewing each combo.
	/// </summary>
	public static float[] Attacking_Distance_ComboGetup = new float[] { 1.0f, 1.0f, 1.2f, 0.8f, 1.5f, 1.4f, 0.9f, 1.1f, 0.8f, 1.2f };

	public static List<int> SelectedCombos = new List<int>();
	public static List<ComboData> MyCombosData = new List<ComboData>();

	/// <summary>
	/// Saves the JSON of a combo in one of the ten slots; an empty string clears the slot.
	/// </summary>
	public static void SelectCombo(int slot, string json)
	{
		PlayerPrefs.SetString(COMBO_KEY + slot, json);
		PlayerPrefs.Save();
	}

	public static string GetCombo(int slot)
	{
		return PlayerPrefs.GetString(COMBO_KEY + slot, string.Empty);
	}
	#endregion
}
