/*
 * Shows the match HUD: life bars, a combo bar that refills over time, a pin countdown with a
 * referee sprite, and enemy substitute buttons. Update copies the lives into the static eLife and
 * pLife, which updateFightersLife draws every half second. A pin runs as a chain of delayed calls:
 * StartCountdown, StartPin two seconds later, then StopCountdown three seconds after that, with
 * Update drawing the count in between.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO.IsolatedStorage;

public class HUDMenu : MonoBehaviour
{

	//Different Bars etc for fighters
	public Image enemyLifeBar;
	public Image playerLifeBar;
	public Image playerComboBar;
	public Image playerComboCircle;
	public Color comboBarColor;

	public static float eLife;
	public static float pLife;

	//Texts for the Name of the player
	public Text enemyNameLabel;
	public Text playerNameLabel;

    public UISprite referee;
	int lastCount = 0;

    public GameObject joystick;
    public GameObject weaponArrow;

	public static HUDMenu Share;

	public bool countPinTime = false;
	public Text pinCounter;
	private float countTime;

	public GameObject enemySubstituteButton;
	public GameObject[] enemySubButtons;

	[Header("Text to display at the end")]
	public Text messageText;

	void Start()
	{
		comboBarColor = playerComboBar.color;
		playerNameLabel.text = GameConstants.getPlayerName() + "";
        enemyNameLabel.text = ControllerScript.getPlayerNameInt(ControllerScript.team2);
		
		enemyLifeBar.fillAmount = 1.0f;
		playerLifeBar.fillAmount = 1.0f;
		InitialiseEnemySubs();
	}

	void Awake()
	{
		Share = this;
		GameConstants.playerComboStamina = 0.0f;
	}

	void OnEnable()
	{
		Share = this;
	}

	void Update()
	{
        if (!GameConstants.isGameStarted)
            return;
        eLife = GameConstants.enemyLife;
        pLife = GameConstants.playerLife;

        playerComboCircle.fillAmount = GameConstants.playerComboStamina;

		// Stamina rises by 0.004 per frame, not per second, so a fill from 0 takes 250 frames;
		// fillAmount is clamped to 0..1, so once stamina passes 1 the bar reads 1 and this branch
		// stops.
		if (playerComboBar.fillAmount != 1.0f)
		{
            // While timeScale is 0 the rest of Update is skipped as well, including the pin
            // countdown.
            if (Time.timeScale == 0)
            {
                return;
            }
			GameConstants.playerComboStamina += 0.004f;
			
			playerComboBar.fillAmount = GameConstants.playerComboStamina;
			playerComboCircle.fillAmount = GameConstants.playerComboStamina;
			
			float colorValue = playerComboCircle.fillAmount;
			// Alpha follows the fill but never drops below 0.4; a fill of 0.25 gives alpha 0.4,
			// and a fill of 0.7 gives 0.7.
			colorValue = Mathf.Clamp(colorValue, 0.4f, 1f);
			comboBarColor = new Color(comboBarColor.r, comboBarColor.g, comboBarColor.b, colorValue);
			
			playerComboBar.color = comboBarColor;
		}
		else
		{
			if (GameConstants.enemyLife < 11.0f)
			{
				float colorValue = 0.5f;
				comboBarColor = new Color(comboBarColor.r, comboBarColor.g, comboBarColor.b, colorValue);
				
				playerComboBar.color = comboBarColor;
			}
			else
			{
				comboBarColor = new Color(comboBarColor.r, comboBarColor.g, comboBarColor.b, 1f);
				playerComboBar.color = comboBarColor;
			}
		}

		// It is started here rather than in Start, so the bars refresh only after the game has
		// started.
		if (!IsInvoking("updateFightersLife"))
		{
			InvokeRepeating("updateFightersLife", 0.5f, 0.5f);
		}

		//Show the Pin red bar Timer
		if (countPinTime)
		{
			pinCounter.gameObject.SetActive(true);
			countTime += Time.deltaTime;
			if (referee != null)
			{
				referee.gameObject.SetActive(true);
			}
			// lastCount changes when countTime crosses a whole second, for example 0.01 gives 1
			// and 1.01 gives 2; each change shows Referee_2, and for counts 1 and 2 it switches
			// back to Referee_1 after 0.2 seconds.
			if (lastCount != Mathf.CeilToInt(countTime))
			{
				lastCount = Mathf.CeilToInt(countTime);
                if (referee != null)
                {
                    referee.spriteName = "Referee_2";
                }
				
				if (lastCount < 3)
				{
					Invoke("changeRefereeSprite", 0.2f);
				}
				
			}
			if (countTime < 4)
			{
				pinCounter.text = string.Empty + Mathf.CeilToInt(countTime);
			}
		}
		else
		{
			// Leaving the pin resets countTime, so the next pin counts from zero.
			pinCounter.gameObject.SetActive(false);
			countTime = 0;
		}
	}

	void changeRefereeSprite()
	{
		if (referee != null)
		{
			referee.spriteName = "Referee_1";
		}
	}

	//Called when you startWorking On life other opponent is pinned down
	public void StartCountdown()
	{
		if (Camera.main.GetComponent<CameraScript>())
		{
			Camera.main.GetComponent<CameraScript>().enableTweenerOnTargets();
		}
		LevelManager.instance.shouldPlayPinAnimation = true;
		LevelManager.instance.stopReferee = true;

		Invoke("StartPin",2);
		if (referee != null)
		{
			referee.gameObject.SetActive(true);
		}

		ActionSwipeListener.instance.ActionButtons.SetActive(false);
		joystick.SetActive(false);
	}

	private void StartPin()
	{
		countPinTime = true;
		SoundEffectManager.instance.playPinSoundClip();

		Invoke("StopCountdown", 3.0f);
	}

	private bool called = false;

	//Called after the Timer ends
	public void StopCountdown()
	{
		// called is never reset, so the bell plays only on the first StopCountdown for this
		// instance.
		if (!called)
		{
			SoundEffectManager.instance.playBellSoundClip();
			called = true;
		}
		countPinTime = false;
	}

	public void HideJoystick()
	{
		joystick.SetActive(false);
	}

	public void ShowJoystick()
	{
		if (joystick != null)
		{
			joystick.SetActive(true);
		}
	}

	void updateFightersLife()
	{

		// Lives are on a 0 to 100 scale; a life of 35 fills 0.35 of the bar.
		enemyLifeBar.fillAmount = eLife / 100.0f;
		playerLifeBar.fillAmount = pLife / 100.0f;
	}

    public void ComboSelectionMenu()
    {
        Instantiate(PrefabsContainer.instance.ComboSelectionMenu);
        MenuManager.state = MenuManager.MenuState.COMBO_SELECTION;
        MenuManager.subState = MenuManager.SubMenuState.GAME;
        Time.timeScale = 0;
    }

	void InitialiseEnemySubs()
	{
		for(int i = 0; i<GameConstants.TotalPlayers ; i++){
			// The buttons, Enemies_Life and GetSelectedEnemy share the same zero-based slot, so
			// enemySubButtons needs at least TotalPlayers entries.
			enemySubButtons[i].transform.GetChild(0).GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[GameConstants.GetSelectedEnemy(i)];
			enemySubButtons[i].transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().fillAmount = GameConstants.Enemies_Life[i]/100.0f;
		}
	}

	public void UpdateEnemySubs()
	{
		// Enemy_SelectedSubstitute and Enemy_CurrentActive are one-based; the button for the
		// chosen substitute slot now shows the avatar and life of the currently active enemy.
		enemySubButtons[GameConstants.Enemy_SelectedSubstitute-1].transform.GetChild(0).GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[GameConstants.GetSelectedEnemy(GameConstants.Enemy_CurrentActive-1)];
		enemySubButtons[GameConstants.Enemy_SelectedSubstitute - 1].transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().fillAmount = GameConstants.Enemies_Life[GameConstants.Enemy_CurrentActive - 1]/100.0f;
	}

    
}
