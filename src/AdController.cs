using UnityEngine;

/// <summary>
/// Lives on the object tagged "UI" and carries out AdConstants.currentState through the ad SDK.
/// </summary>
public class AdController : MonoBehaviour
{
	public void ShowBannerAd()
	{
		AdConstants.currentState = AdConstants.States.OnBanner;
		ChangeState();
	}

	public void ChangeState()
	{
		switch (AdConstants.currentState)
		{
			case AdConstants.States.OnBanner:
				IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
				IronSource.Agent.displayBanner();
				break;
			case AdConstants.States.OnRewarded:
				if (IronSource.Agent.isRewardedVideoAvailable())
				{
					IronSource.Agent.showRewardedVideo();
				}
				break;
			case AdConstants.States.OnMoreGames:
				IronSource.Agent.showOfferwall();
				break;
			default:
				break;
		}
	}
}
