/*
 * Drives a profile form. Start loads the saved team and shows its logo; when a player name is
 * saved, it fills the name label and ticks one age toggle. The arrow buttons step the team index
 * through 1 to Length - 1, wrapping at both ends. Each step updates ControllerScript.team1 and
 * pops the logo in with a scale tween. okBtnClicked turns the toggles into an age code, saves the
 * name, age and team, and then opens either the main menu or the customization menu, depending on
 * whether "Tutorial" is unlocked.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class UserProfileData : MonoBehaviour
{

    public UILabel nameLabel;
    public UILabel ageLabel;
    public UILabel status;
    public UIToggle option1;
    public UIToggle option2;
    public UIToggle option3;
    // locat variables
    string name;
    /// <summary>
    /// 1, 2 and 3 come from the toggles in order; 0 means no toggle was selected.
    /// </summary>
    int age;
    public GameObject closeBtn;


    //***************************************************************
    public UISprite team1Logo;

    /// <summary>
    /// Only its Length is used here, as the upper bound for team indexes.
    /// </summary>
    string[] arrayOfTeamLogo;
    /// <summary>
    /// Start overwrites this with the saved team before any arrow click.
    /// </summary>
    int indexOfTeam1 = 1;



    // Use this for initialization
    void Start()
    {

        // get team names
        GameConstants.loadMySelectedTeam();
        ControllerScript.team1 = GameConstants.mySelectedTeam;
        arrayOfTeamLogo =  ControllerScript.getArrayOfTeams();
        indexOfTeam1 = GameConstants.mySelectedTeam;


        if (ControllerScript.team1 == 1)
        { // this is for mozambique
            ControllerScript.team1 = 1;
        }

        team1Logo.spriteName = ControllerScript.getTeamNameInt(ControllerScript.team1);

        // If no name is saved, the close button is destroyed and the form stays empty; otherwise
        // it is filled from the saved values.
        if ( GameConstants.getPlayerName() == string.Empty)
        {
         Destroy(closeBtn);   
        }
        else
        {
            nameLabel.text = GameConstants.getPlayerName();
            // A saved age of 1 ticks option1 and 2 ticks option2. Any other value, including 0,
            // ticks option3.
            if (GameConstants.getPlayerAge() == 1)
            {
                option1.value = true;
            }
            else if (GameConstants.getPlayerAge() == 2)
            {
                option2.value = true;
            }
            else 
            {
                option3.value = true;
            }
        }

        

       

    }

    // Update is called once per frame
    void Update()
    {

    }
    /*
     * These functions deals with up and down arrow clicked
     */
    public void downArrowClicked() {
        // Index 0 is skipped, so valid teams run from 1 to Length - 1.
        indexOfTeam1++;
        // For example, with Length 5, index 4 becomes 5 and wraps to 1.
        if (indexOfTeam1 >= arrayOfTeamLogo.Length)
            indexOfTeam1 = 1;

        team1Logo.spriteName = ControllerScript.getTeamNameInt(indexOfTeam1);
        ControllerScript.team1 = indexOfTeam1;
        // The logo is set to zero scale, then tweened back to 1 over 0.05 seconds to give a pop
        // effect.
        team1Logo.gameObject.transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleTo(team1Logo.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.05f));

    }
    public void upArrowClicked()
    {
        
        indexOfTeam1--;
        // For example, with Length 5, index 1 becomes 0 and wraps to 4.
        if (indexOfTeam1 < 1)
            indexOfTeam1 = arrayOfTeamLogo.Length - 1;

        team1Logo.spriteName = ControllerScript.getTeamNameInt(indexOfTeam1);
        ControllerScript.team1 = indexOfTeam1;
        team1Logo.gameObject.transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleTo(team1Logo.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "Time", 0.05f, "EaseType", "easeOutBounce"));

    }



    public void backButtonClicked()
    {

        // This checks the saved name, not the label, so leaving is blocked until okBtnClicked has
        // saved a name.
        if (GameConstants.getPlayerName() == string.Empty)
        {
            status.text = "Enter all fields";
        }
        else
        {

            Instantiate(Resources.Load("Menus/PlayerCustomizationMenu"));
            Destroy(transform.root.gameObject);
        }

    }


    public void countryClicked()
    {
        Instantiate(Resources.Load("Menus/TeamSelectMenu"));
        Destroy(transform.root.gameObject);
    }

    public void infoUpdateClicked()
    {
        Debug.Log("Your Info Updated :)");
    }


    public void okBtnClicked()
    {
        // The first ticked toggle, checked in order 1, 2, 3, decides the age.
        if (option1.value)
        {
            age = 1;
        }
        else if (option2.value)
        {
            age = 2;
        }
        else if (option3.value)
        {
            age = 3;
        }
        else
        {
            age = 0;
        }

        // Saving requires both a non-empty name label and a ticked toggle.
        if (nameLabel.text != string.Empty && age != 0)
        {
            //for  active - inactive purpose
            name = nameLabel.text;
            //Save data to app

            if (indexOfTeam1 != GameConstants.mySelectedTeam || name != GameConstants.getPlayerName())
            {
                // This runs only when the team or the name differs from the stored value, so the
                // comparison has to happen before the saves below.
                GameConstants.wcQuitAndResetStaticVariables();
                GameConstants.SuddenDeathQuitAndResetStaticVariables();
            }



            PlayerPrefs.SetString("playerName", name);
            PlayerPrefs.SetInt("playerAge", age);
            PlayerPrefs.Save();

            GameConstants.saveMySelectedTeam();

            // Show status 
            status.text = "updated";
            // Update coins label if PC is instantiated
            if (GameObject.FindGameObjectWithTag("Header") != null)
            {
                GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
            }

            // Main menu state opens the main menu at once. Otherwise backButtonClicked runs after
            // 2 seconds.
            if (GameConstants.isItemUnlocked("Tutorial"))
            {
                if (MenuManager.state == MenuManager.MenuState.MAIN)
                {
                    Instantiate(PrefabsContainer.instance.MainMenuPrefab);
                    Destroy(transform.root.gameObject);
                }
                else
                    Invoke("backButtonClicked", 2);

            }
            else
            {
                // Destroy is deferred to the end of the frame, so the Instantiate that follows
                // still runs.
                Destroy(transform.root.gameObject);
                Instantiate(Resources.Load("Menus/PlayerCustomizationMenu"));
            }
        }
        else
        {
            status.text = "enter all fields";
        }
        // The status text also serves as the localization key, so both literal messages must exist
        // as keys before the reload applies them.
        status.GetComponent<UILocalize>().key = status.text;
        Localization.LoadAndSelect(Localization.language);
    }


}
