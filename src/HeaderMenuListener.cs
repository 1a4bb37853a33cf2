/*
 * Drives the menu header bar. Start copies the saved team into ControllerScript.team1 and fills in
 * the coin count, the name field, two face images and the sound icon, and the button handlers then
 * work from that state. Sound on/off is tracked only through which sprite the button shows. Ad
 * actions go through the AdController on the object tagged UI, and the settings and profile
 * buttons spawn prefabs from PrefabsContainer.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderMenuListener : MonoBehaviour
{
    public Text coinsLabel;
    public Text playerName;
	public Image ownFace1;
	public Image ownFace2;
    public Sprite[] sp_player;

    [Header("Sound")]
    public GameObject soundButton;
    public Sprite sp_soundon;
    public Sprite sp_soundoff;
    // Use this for initialization
    void Start()
    {
        GameConstants.loadMySelectedTeam();
        ControllerScript.team1 = GameConstants.mySelectedTeam;
        updateCoins();
        coinsLabel.text = string.Empty + GameConstants.getCoins();
        playerName.transform.parent.GetComponent<InputField>().text = GameConstants.getPlayerName();
		// GetSelectedPlayer gives a 1-based choice, so subtracting 1 maps choice 1 to avatar 0; a
		// result of 0 would index -1 and throw.
		ownFace1.sprite=PrefabsContainer.instance.playerAvatars[GameConstants.GetSelectedPlayer(0)-1];
		ownFace2.sprite = PrefabsContainer.instance.playerAvatars[GameConstants.GetSelectedPlayer(1) - 1];

        if (AdConstants.shouldBannerShowInMatch == 1 && AdConstants.shoudDisplayAds())
        {
            Debug.Log("Banner ad values: " + AdConstants.shouldBannerShowInMatch + "  " + AdConstants.shoudDisplayAds());
        }
        // Sets the sprite on both the Image and the Button's image, which gameSoundOnOff later
        // compares to tell the current setting.
        if (ControllerScript.isSoundOn())
        {
            soundButton.GetComponent<Image>().sprite = sp_soundon;
            soundButton.GetComponent<Button>().image.sprite = sp_soundon;
        }
        else
        {
            soundButton.GetComponent<Image>().sprite = sp_soundoff;
            soundButton.GetComponent<Button>().image.sprite = sp_soundoff;
        }
    }
    public void gameSoundOnOff()
    {
        // The current setting is read back from the shown sprite by reference, so sp_soundon must
        // be the very asset Start assigned; any other sprite counts as off, and the click then
        // turns sound on.
        if(soundButton.GetComponent<Image>().sprite == sp_soundon)
        {
            soundButton.GetComponent<Image>().sprite = sp_soundoff;
            soundButton.GetComponent<Button>().image.sprite = sp_soundoff;
            ControllerScript.toggleSoundOnOff(false);
        }
        else
        {
            soundButton.GetComponent<Image>().sprite = sp_soundon;
            soundButton.GetComponent<Button>().image.sprite = sp_soundon;
            ControllerScript.toggleSoundOnOff(true);
        }
    }
    public void HidePlayerName()
    {
    }

    public void ShowPlayerName()
    {
        playerName.gameObject.transform.parent.gameObject.SetActive(true);
    }

    public void SubmitMyName()
    {
        // Renames the GameObject this component sits on, then stores the typed name under the
        // PlayerPrefs key playerName.
        this.name = playerName.text;
        PlayerPrefs.SetString("playerName", this.name);
    }

    public void changeMyName()
    {
    }

    public void updateCoins()
    {
        coinsLabel.text = string.Empty + GameConstants.getCoins();
        playerName.transform.parent.GetComponent<InputField>().text = GameConstants.getPlayerName();
        // Unlike Start, which uses the PrefabsContainer avatars, this refresh picks faces from
        // sp_player, so that array needs an entry for every selectable player.
        ownFace1.sprite = sp_player[GameConstants.GetSelectedPlayer(0) - 1];
		ownFace2.sprite = sp_player[GameConstants.GetSelectedPlayer(1) - 1];
    }

    public void settingsButtonClicked()
    {
        Instantiate(PrefabsContainer.instance.SettingsMenu);
    }
    public void addCoinsButtonClicked()
    {
        showRewardedVideo();
    }

    public void showRewardedVideo()
    {
        // The ad request is sent only if an object tagged UI exists; the state is set before
        // ChangeState so the controller acts on OnRewarded.
        GameObject adControllerObject = GameObject.FindGameObjectWithTag("UI");
        if (adControllerObject != null)
        {
            AdConstants.currentState = AdConstants.States.OnRewarded;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }
    }

    public void updateProfileButtonClicked()
    {
        Instantiate(PrefabsContainer.instance.PlayerProfileMenu);
    }

    public void homeButtonClicked()
    {
        // Skips the reload when the menu is already at MAIN_MENU.
        if (MenuManager.state != MenuManager.MenuState.MAIN_MENU)
        {
            MenuManager.state = MenuManager.MenuState.MAIN_MENU;
            ControllerScript.LoadMainMenuScene();
        }
    }

    public void enableHomeButton()
    {
    }

    public void disableHomeButton()
    {
    }

    public void enableSettingButton()
    {
    }

    public void disableSettingButton()
    {
    }

    public void moreGamesButtonClicked()
    {
        GameObject adControllerObject = GameObject.FindGameObjectWithTag("UI");
        if (adControllerObject != null)
        {
            AdConstants.currentState = AdConstants.States.OnMoreGames;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }
    }


}
