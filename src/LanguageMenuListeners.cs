/*
 * Handles the language menu. Each language button sets Localization.language to a fixed slot of
 * GameConstants.lang, from 0 for englishBtn to 10 for koreanBtn, so that array needs at least
 * eleven entries.
 */
using UnityEngine;

public class LanguageMenuListeners : MonoBehaviour
{
    private int langValue;
    public UILabel testText;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void englishBtn()
    {
        Localization.language = GameConstants.lang[0];
    }
    public void frenchBtn()
    {
        Localization.language = GameConstants.lang[1];
    }
    public void chineseBtn()
    {
        Localization.language = GameConstants.lang[2];
    }
    public void arabicBtn()
    {
        Localization.language = GameConstants.lang[3];
    }
    public void spanishBtn()
    {
        Localization.language = GameConstants.lang[4];
    }
    public void germanBtn()
    {
        Localization.language = GameConstants.lang[5];
    }
    public void japaneseBtn()
    {
        Localization.language = GameConstants.lang[6];
    }
    public void russianBtn()
    {
        Localization.language = GameConstants.lang[7];
    }
    public void italianBtn()
    {
        Localization.language = GameConstants.lang[8];
    }
    public void portugueseBtn()
    {
        Localization.language = GameConstants.lang[9];
    }
    public void koreanBtn()
    {
        Localization.language = GameConstants.lang[10];
    }

    /// <summary>
    /// Sets MenuManager.state to MAIN_MENU before asking ControllerScript to load the main menu
    /// scene, the same steps as the header's home button.
    /// </summary>
    public void BackBtn()
    {
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        ControllerScript.LoadMainMenuScene();
    }

    public void changeFont()
    {
    }
}
