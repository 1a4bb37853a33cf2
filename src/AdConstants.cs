using UnityEngine;

/// <summary>
/// Ad settings and the request the AdController carries out next.
/// </summary>
public static class AdConstants
{
	public enum States
	{
		None,
		OnBanner,
		OnRewarded,
		OnMoreGames
	}

	public static States currentState = States.None;

	/// <summary>
	/// 1 lets the banner show during a match.
	/// </summary>
	public static int shouldBannerShowInMatch = 1;

	/// <summary>
	/// Ads are on unless the "displayAds" key is set to 0.
	/// </summary>
	public static bool shoudDisplayAds()
	{
		return PlayerPrefs.GetInt("displayAds", 1) == 1;
	}

	/// <summary>
	/// Shown until CoinsRewardManager sets "RewardedCoinsDialog" to 0.
	/// </summary>
	public static bool shoudDisplayRewardedCoinsDialog()
	{
		return PlayerPrefs.GetInt("RewardedCoinsDialog", 1) == 1;
	}
}
