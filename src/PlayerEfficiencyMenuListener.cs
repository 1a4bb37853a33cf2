/*
 * Runs the gym screen where coins buy stamina, defence and strength upgrades. The three stats live
 * in GameConstants and rise in steps of 10 up to 90. Each has a current slider at value/100, a
 * preview slider one step higher, and a price label read from itemsPriceMenu.playerGymUpgradeLevel
 * at index value/10 + 1. Start lays out all three rows from the loaded values, each increase
 * button spends coins and refreshes its row, and a shortfall opens the insufficient-coins dialog
 * with the missing amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerEfficiencyMenuListener : MonoBehaviour
{

    public UILabel totalCoins;
    public UILabel buyStaminaLabel;
    public UILabel buyDefenceLabel;
    public UILabel buyStrengthLabel;
    public UILabel player_current_strengthValue;
    public UILabel player_current_defenseValue;
    public UILabel player_current_staminaValue;
    public UISlider currentStamina;
    public UISlider nextStamina;
    public UISlider currentDefense;
    public UISlider nextDefense;
    public UISlider currentStrength;
    public UISlider nextStrength;
    /// <summary>
    /// Shortfall from the last failed purchase, handed to the dialog through
    /// GameConstants.neededCoins.
    /// </summary>
    int difference;

    // Use this for initialization
    void Start()
    {
        // Loads the team and gym values first, because everything below reads the GameConstants
        // stat fields.
        GameConstants.loadMySelectedTeam();
        GameConstants.LoadAllGymValues();
        updateCoins();
        player_current_staminaValue.text = string.Empty + GameConstants.PLAYER_STAMINA_VALUE;
        Debug.Log(GameConstants.PLAYER_STAMINA_VALUE);
        currentStamina.value = GameConstants.PLAYER_STAMINA_VALUE / 100f;
        // A stat at exactly 90 is maxed, so its buy row (the label's parent) is destroyed instead
        // of showing a price.
        if (GameConstants.PLAYER_STAMINA_VALUE != 90f)
        {
            nextStamina.value = GameConstants.PLAYER_STAMINA_VALUE / 100 + .1f;
            // Price of the next level: stamina 40 gives index 40/10 + 1 = 5.
            buyStaminaLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_STAMINA_VALUE / 10)) + 1];
        }
        else
        {
            Destroy(buyStaminaLabel.gameObject.transform.parent.gameObject);
        }

        player_current_defenseValue.text = string.Empty + GameConstants.PLAYER_DEFENCE_VALUE;
        currentDefense.value = GameConstants.PLAYER_DEFENCE_VALUE / 100f;
        if (GameConstants.PLAYER_DEFENCE_VALUE != 90f)
        {
            nextDefense.value = GameConstants.PLAYER_DEFENCE_VALUE / 100 + .1f;
            buyDefenceLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_DEFENCE_VALUE / 10)) + 1];
        }
        else
        {
            Destroy(buyDefenceLabel.gameObject.transform.parent.gameObject);
        }

        player_current_strengthValue.text = string.Empty + GameConstants.PLAYER_STRENGTH_VALUE;
        currentStrength.value = GameConstants.PLAYER_STRENGTH_VALUE / 100;
        if (GameConstants.PLAYER_STRENGTH_VALUE != 90)
        {
            nextStrength.value = GameConstants.PLAYER_STRENGTH_VALUE / 100 + .1f;
            buyStrengthLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[(((int)(GameConstants.PLAYER_STRENGTH_VALUE / 10))) + 1];
        }
        else
        {
            Destroy(buyStrengthLabel.gameObject.transform.parent.gameObject);
        }


    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Buys one stamina level when stamina is below 90 and coins cover the price. With stamina 40
    /// and a level-5 price P, coins drop by P, stamina becomes 50, the current slider shows 0.5,
    /// and the label then shows the level-6 price.
    /// </summary>
    public void increaseStaminaButton()
    {
        if (GameConstants.PLAYER_STAMINA_VALUE < 90f && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_STAMINA_VALUE / 10)) + 1])
        {
            // Coins are deducted before the stat rises, because the price index here is computed
            // from the old value.
            GameConstants.updateCoins(GameConstants.getCoins() - itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_STAMINA_VALUE / 10)) + 1]);
            GameConstants.PLAYER_STAMINA_VALUE += 10;
            if (GameConstants.PLAYER_STAMINA_VALUE >= 90f)
            {
                Destroy(buyStaminaLabel.gameObject.transform.parent.gameObject);
            }
            // Pops the value label from zero scale, then scales it back to 1 after 0.4 s; both
            // tweens ignore timescale.
            iTween.ScaleFrom(player_current_staminaValue.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
            iTween.ScaleTo(player_current_staminaValue.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 0.4f));
            player_current_staminaValue.text = string.Empty + GameConstants.PLAYER_STAMINA_VALUE;
            currentStamina.value = GameConstants.PLAYER_STAMINA_VALUE / 100f;
            updateCoins();
            GameConstants.setStamina();
            // Compares the preview value left from before this purchase, so once that preview had
            // reached 0.9, the label (already queued for destruction) is not repriced.
            if (nextStamina.value < .9f)
            {
                nextStamina.value = GameConstants.PLAYER_STAMINA_VALUE / 100 + .1f;
                buyStaminaLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[((int)GameConstants.PLAYER_STAMINA_VALUE / 10) + 1];
            }
        }
        else
        {
            // Reached when coins are short: with a price of 500 and 320 coins, difference is 180,
            // the amount shown in the dialog.
            difference = (itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_STAMINA_VALUE / 10)) + 1] - GameConstants.getCoins());
            insufficientAmountPopUp();
        }
    }

    /// <summary>
    /// Same flow as increaseStaminaButton, for defence; here the preview uses value/100f, so
    /// defence 50 previews 0.6.
    /// </summary>
    public void increaseDefenceButton()
    {
        if (GameConstants.PLAYER_DEFENCE_VALUE < 90 && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_DEFENCE_VALUE / 10)) + 1])
        {
            GameConstants.updateCoins(GameConstants.getCoins() - itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_DEFENCE_VALUE / 10)) + 1]);
            GameConstants.PLAYER_DEFENCE_VALUE += 10;
            if (GameConstants.PLAYER_DEFENCE_VALUE >= 90f)
            {
                Destroy(buyDefenceLabel.gameObject.transform.parent.gameObject);
            }
            iTween.ScaleFrom(player_current_defenseValue.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
            iTween.ScaleTo(player_current_defenseValue.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 0.4f));
            player_current_defenseValue.text = string.Empty + GameConstants.PLAYER_DEFENCE_VALUE;
            currentDefense.value = GameConstants.PLAYER_DEFENCE_VALUE / 100f;
            updateCoins();
            GameConstants.setDefence();
            if (nextDefense.value < .9f)
            {
                nextDefense.value = GameConstants.PLAYER_DEFENCE_VALUE / 100f + .1f;
                buyDefenceLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_DEFENCE_VALUE / 10)) + 1];
            }
        }
        else
        {
            difference = (itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_DEFENCE_VALUE / 10f)) + 1] - GameConstants.getCoins());
            insufficientAmountPopUp();
        }

    }

    /// <summary>
    /// Same flow for strength, except that the value label grows back after 0.3 s instead of 0.4 s.
    /// </summary>
    public void increaseStrengthButton()
    {
        if (GameConstants.PLAYER_STRENGTH_VALUE < 90f && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_STRENGTH_VALUE / 10)) + 1])
        {
            GameConstants.updateCoins(GameConstants.getCoins() - itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_STRENGTH_VALUE / 10)) + 1]);
            GameConstants.PLAYER_STRENGTH_VALUE += 10;
            if (GameConstants.PLAYER_STRENGTH_VALUE >= 90f)
            {
                Destroy(buyStrengthLabel.gameObject.transform.parent.gameObject);
            }
            iTween.ScaleFrom(player_current_strengthValue.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
            iTween.ScaleTo(player_current_strengthValue.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.3f, "ignoretimescale", true, "EaseType", "easeOutBounce", "delay", 0.3f));
            player_current_strengthValue.text = string.Empty + GameConstants.PLAYER_STRENGTH_VALUE;
            currentStrength.value = GameConstants.PLAYER_STRENGTH_VALUE / 100f;
            updateCoins();
            GameConstants.setStrength();
            if (nextStrength.value < .9f)
            {
                nextStrength.value = GameConstants.PLAYER_STRENGTH_VALUE / 100f + .1f;
                buyStrengthLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_STRENGTH_VALUE / 10)) + 1];
            }
        }
        else
        {
            difference = (itemsPriceMenu.playerGymUpgradeLevel[((int)(GameConstants.PLAYER_STRENGTH_VALUE / 10)) + 1] - GameConstants.getCoins());
            insufficientAmountPopUp();
        }
    }

    /// <summary>
    /// The statics are set before Instantiate because the dialog reads them in its Awake; each call
    /// adds one more handler to the dialog's static event.
    /// </summary>
    void insufficientAmountPopUp()
    {
        GameConstants.neededCoins = difference;
        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
        InsufficientAmountDialogListener.descriptionText = "InSufficient Coins";
        InsufficientAmountDialogListener.enableCloseButton = true;
        Instantiate(PrefabsContainer.instance.InsufficientAmountDialogue);
    }

    /// <summary>
    /// Removes itself when OK fires so repeated pop-ups don't stack handlers; a close on the dialog
    /// clears them instead.
    /// </summary>
    void AlertDialogConfirmButtonClicked()
    {
        Debug.Log("onclick Event recieved in button listener");
        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
    }

    /// <summary>
    /// Refreshes only the coin label; the stat labels are set by each button.
    /// </summary>
    public void updateCoins()
    {
        totalCoins.text = string.Empty + GameConstants.getCoins();
    }

    public void BackButtonClicked()
    {
        // Three exits: from the strength sub-menu the versus menu is rebuilt, inside the
        // Wrestling_Match scene the overlay just closes, and otherwise the main menu prefab
        // replaces it.
        if (MenuManager.subState == MenuManager.SubMenuState.STRENGTH_MENU)
        {
            Instantiate(PrefabsContainer.instance.VersusMenuPrefab);
            Destroy(transform.root.gameObject);
        }
        else if (Application.loadedLevelName.Equals("Wrestling_Match"))// gym in the match quick store opening
        {
            Destroy(transform.root.gameObject);
        }
        else
        {
            MenuManager.state = MenuManager.MenuState.MAIN_MENU;
            Instantiate(PrefabsContainer.instance.MainMenuPrefab);
            Destroy(transform.root.gameObject);
        }
    }
}
