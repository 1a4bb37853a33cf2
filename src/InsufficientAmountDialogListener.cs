/*
 * Runs a pop-up that tells the player how many coins they lack. Before instantiating the prefab,
 * the caller sets the static descriptionText and GameConstants.neededCoins and may add a handler
 * to the static AlertDialogConfirmButtonClicked event, because Awake reads them at once. The OK
 * button raises that event and the close button clears it, and both tear down the whole dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsufficientAmountDialogListener : MonoBehaviour
{
    public static string descriptionText;
    public static bool enableCloseButton;

    public delegate void OnClickEvent();
    public static event OnClickEvent AlertDialogConfirmButtonClicked;
    public Text descriptionLabel;
    public Text neededCoinsLabel;
    public GameObject closeButton;

    public GameObject alertBoxBody;
    bool isRewardedVideoAvailable;

    // Use this for initialization
    void Awake()
    {
        descriptionLabel.text = descriptionText;
        neededCoinsLabel.text = string.Empty + GameConstants.neededCoins;
        // Scales the box up from zero while ignoring timescale, so the pop-in still plays when the
        // game is paused.
        iTween.ScaleFrom(alertBoxBody, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.6f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
    }

    public void closeButtonClicked()
    {
        // Nulling the event drops every handler, so subscribers that only remove themselves when
        // OK fires are not kept after a close.
        AlertDialogConfirmButtonClicked = null;
        Destroy(transform.root.gameObject);
    }

    public void okButtonClicked()
    {
        BackgroundMusicController.instance.playButtonClickSound();
        Debug.Log("ok button taped on alertbox");
        if (AlertDialogConfirmButtonClicked != null)
        {
            AlertDialogConfirmButtonClicked();
        }
        Destroy(transform.root.gameObject);
    }

    public void storeMenuButtonClicked()
    {
        BackgroundMusicController.instance.playButtonClickSound();
        Destroy(transform.root.gameObject);
    }

    public void QuickBuyButtonClicked()
    {
        BackgroundMusicController.instance.playButtonClickSound();
        Destroy(transform.root.gameObject);
    }

    public void WatchVideoAdsClicked()
    {
        Debug.Log("Watch Video Ad");
        GameConstants.rewardCurrentState = GameConstants.AdRewardStates.Insufficient;
        GameObject adControllerObject = GameObject.FindGameObjectWithTag("UI");
        if (adControllerObject != null)
        {
            AdConstants.currentState = AdConstants.States.OnRewarded;
            adControllerObject.GetComponent<AdController>().ChangeState();
        }
    }

    /// <summary>
    /// Does what WatchVideoAdsClicked does, plus the click sound: marks the reward as Insufficient,
    /// then asks the AdController for a rewarded video.
    /// </summary>
    public void Watch_Video()
    {
        BackgroundMusicController.instance.playButtonClickSound();
        GameConstants.rewardCurrentState = GameConstants.AdRewardStates.Insufficient;
        GameObject adControllerObject = GameObject.FindGameObjectWithTag("UI");

        if (adControllerObject != null)
        {
            AdConstants.currentState = AdConstants.States.OnRewarded;
            adControllerObject.GetComponent<AdController>().ChangeState();
        }
    }
}
