using UnityEngine;

/// <summary>
/// Shop prices.
/// </summary>
public class itemsPriceMenu : MonoBehaviour
{
	/// <summary>
	/// Price of the next gym upgrade, indexed by stat / 10 + 1 (indexes 1 to 10; 0 unused).
	/// </summary>
	public static int[] playerGymUpgradeLevel = new int[] { 0, 50, 100, 150, 200, 250, 300, 400, 500, 600, 800 };

	/// <summary>
	/// Price to unlock an opponent, indexed by its one-based wrestler id (1 to 20; 0 unused).
	/// </summary>
	public static int[] unlockEnemyPrice = new int[] { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000 };
}
