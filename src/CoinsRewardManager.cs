/*
 * Offers a one-time coin reward. The object hides itself on Awake unless the rewarded-coins dialog
 * should show. Accepting grants 50 coins, sets the saved flag to 0 and loads the next scene in
 * build order.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class CoinsRewardManager : MonoBehaviour
{

	public GameObject loadingScreen;

	void Awake()
	{
		if (!AdConstants.shoudDisplayRewardedCoinsDialog())
		{
			gameObject.SetActive(false);
		}
	}

	void waitoff()
	{
		loadingScreen.SetActive(false);
	}

	public void onClick_AcceptReward()
	{
		LoadingScreen.CoinsRewardReceivedok = true;
		GameConstants.updateCoins(GameConstants.getCoins() + 50);
		PlayerPrefs.SetInt("RewardedCoinsDialog", 0);
		PlayerPrefs.Save();
		gameObject.SetActive(false);
		Invoke("waitoff", 3);
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
