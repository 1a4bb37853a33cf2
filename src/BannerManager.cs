/*
 * On enable, asks the UI-tagged object's AdController for a banner when ads display and
 * shouldBannerShowInMatch equals 1.
 */
using UnityEngine;

public class BannerManager : MonoBehaviour
{
	private void OnEnable()
	{
		if (AdConstants.shoudDisplayAds() && AdConstants.shouldBannerShowInMatch == 1)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
		}
		Debug.LogError("BANNER CALLED");
	}
}
