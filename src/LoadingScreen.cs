using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	/// <summary>
	/// Set when the rewarded coins have been accepted.
	/// </summary>
	public static bool CoinsRewardReceivedok;
}
