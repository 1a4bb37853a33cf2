/*
 * Handles the cross-promotion dialog buttons and logs a Unity Analytics custom event for each
 * choice. The No and quit handlers set Time.timeScale to 0 when FeatureImage.alreadytimescale is
 * set and to 1 otherwise. Quit also empties the shared nguiElement list and exits the application.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrossPromotionManager : GenericSingletonClass<CrossPromotionManager>
{

	/// <summary>
	/// Static, so the list is shared by every instance and outlives scene loads until onClickQuit
	/// clears it.
	/// </summary>
	public static List<GameObject> nguiElement = new List<GameObject>();

	public GameObject promoGames;

	private void Update()
	{
	}

	public void NoButtonClicked()
	{
		if (FeatureImage.alreadytimescale)
		{
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
		}
		string customEventName = "MoreGameButtonNO";
		Dictionary<string, object> obj = new Dictionary<string, object> { { "Nobutton", 1 } };
		UnityEngine.Analytics.Analytics.CustomEvent(customEventName, obj);
	}

	public void MoreButtonClicked()
	{
		string customEventName = "MoreGameButtonMore";
		Dictionary<string, object> obj = new Dictionary<string, object> { { "morebutton", 2 } };
		UnityEngine.Analytics.Analytics.CustomEvent(customEventName, obj);
	}

	public void onClickQuit()
	{
		if (FeatureImage.alreadytimescale)
		{
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
		}
		string customEventName = "MoreGameButtonYes";
		Dictionary<string, object> obj = new Dictionary<string, object> { { "yesbutton", 3 } };
		UnityEngine.Analytics.Analytics.CustomEvent(customEventName, obj);
		nguiElement.Clear();
		Application.Quit();
	}

	public void TurnedOff()
	{
		Time.timeScale = 1f;
	}
}
