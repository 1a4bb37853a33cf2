using UnityEngine;

/// <summary>
/// Scene loading, the sound setting and the team and wrestler name tables.
/// </summary>
public static class ControllerScript
{
	/// <summary>
	/// The player's team (index into the team table).
	/// </summary>
	public static int team1 = 1;
	/// <summary>
	/// One-based wrestler ids of the chosen opponent and its substitute.
	/// </summary>
	public static int team2;
	public static int secTeam2;

	const string SOUND_KEY = "sound";

	/// <summary>
	/// Index 0 is unused; the names double as the logos' sprite names.
	/// </summary>
	static string[] arrayOfTeams = new string[] {
		"",
		"Mozambique",
		"South Africa",
		"Nigeria",
		"Egypt",
		"Brazil",
		"Argentina",
		"Mexico",
		"USA",
		"England",
		"France",
		"Germany",
		"Spain",
		"Italy",
		"Portugal",
		"Russia",
		"Japan",
		"China",
		"Korea",
		"India",
		"Australia"
	};

	/// <summary>
	/// Wrestler names by one-based id; index 0 is unused.
	/// </summary>
	static string[] arrayOfPlayers = new string[] {
		"",
		"Iron Bull",
		"Thunder King",
		"Red Cobra",
		"Big Titan",
		"Night Hawk",
		"Stone Fist",
		"Mad Viking",
		"Steel Tiger",
		"Wild Boar",
		"Black Panther",
		"Rocky Storm",
		"Golden Eagle",
		"Blue Shark",
		"Fire Dragon",
		"Ghost Rider",
		"Silver Wolf",
		"Mighty Bear",
		"Desert Scorpion",
		"Crazy Horse",
		"The Giant"
	};

	public static void LoadMainMenuScene()
	{
		Application.LoadLevel("MainMenu");
	}

	public static void LoadGamePlayScene()
	{
		Application.LoadLevel("Wrestling_Match");
	}

	public static bool isSoundOn()
	{
		return PlayerPrefs.GetInt(SOUND_KEY, 1) == 1;
	}

	public static void toggleSoundOnOff(bool isOn)
	{
		PlayerPrefs.SetInt(SOUND_KEY, isOn ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static string[] getArrayOfTeams()
	{
		return arrayOfTeams;
	}

	public static string getTeamNameInt(int team)
	{
		if (team < 0 || team >= arrayOfTeams.Length)
			return string.Empty;
		return arrayOfTeams[team];
	}

	public static string getPlayerNameInt(int player)
	{
		if (player < 0 || player >= arrayOfPlayers.Length)
			return string.Empty;
		return arrayOfPlayers[player];
	}
}
