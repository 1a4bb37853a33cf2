/*
 * Shows the end dialog of the knockout tournament. Awake runs first and shows the static
 * descriptionText with a scale-in. Start then replaces that text with a win or loss message,
 * credits the prize on a win and sets the counting label's target. It also makes the message text
 * its own localization key before reloading the current language.
 */
using UnityEngine;

public class koFinalDialogueListener : MonoBehaviour
{
    public static string descriptionText;
    public static bool enableCloseButton;

    public delegate void OnClickEvent();
    public static event OnClickEvent AlertDialogConfirmButtonClicked;
    public static event OnClickEvent AlertDialogCancelButtonClicked;
    public UILabel descriptionLabel;
    public UILabel coinLabel;
    public GameObject closeButton;

    public GameObject alertBoxBody;

    // Use this for initialization
    void Start()
    {
        if (GameConstants.isSuddenMatchWinner == 1)
        {
            descriptionLabel.text = "congratulations!!! you win the knockout tournament";
            coinLabel.text = string.Empty + GameConstants.coinsToWinSuddenDeathTournament;
            coinLabel.gameObject.GetComponent<NGUICountingLabelScript>().endingValue = GameConstants.coinsToWinSuddenDeathTournament;
            // The prize is added in Start, once per dialog instance, so each new dialog for a
            // winner adds it again.
            GameConstants.updateCoins(GameConstants.getCoins() + GameConstants.coinsToWinSuddenDeathTournament);
        }
        else
        {
            descriptionLabel.text = "you are knocked out !!!";
            coinLabel.gameObject.GetComponent<NGUICountingLabelScript>().endingValue = 0;
            coinLabel.text = "0";
        }
		// The English message itself serves as the UILocalize key, so the reload below swaps in
		// its translation.
		descriptionLabel.GetComponent<UILocalize>().key = descriptionLabel.text;
		Localization.LoadAndSelect (Localization.language);
    }
    // Use this for initialization
    void Awake()
    {
        descriptionLabel.text = descriptionText;
        iTween.ScaleFrom(alertBoxBody, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.6f, "ignoretimescale", true));
    }

    /// <summary>
    /// Saves the tournament, sets SUDDEN_DEATH_MENU and loads the main menu scene; okButtonClicked
    /// does the same but stays in the current scene.
    /// </summary>
    public void closeButtonClicked()
    {
        Debug.Log("cancel button click");
        GameConstants.saveSuddenDeathTournament();
        MenuManager.state = MenuManager.MenuState.SUDDEN_DEATH_MENU;
        ControllerScript.LoadMainMenuScene();
        Destroy(transform.root.gameObject);
    }

    public void okButtonClicked()
    {
        Debug.Log("ok button taped on alertbox");
        GameConstants.saveSuddenDeathTournament();
        MenuManager.state = MenuManager.MenuState.SUDDEN_DEATH_MENU;
        Destroy(transform.root.gameObject);
    }

    public void destory()
    {
        Destroy(transform.root.gameObject);
    }
}
