/*
 * Prepares the versus screen before a match by finding the player and opponent figures, choosing
 * two opponents and spawning their wrestler models. OnShow sets the menu state and fills the menu
 * player holder if it is empty. It then picks the opponents from CanvasManager.Enemies by map
 * level, or in clash mode from the enemies GameConstants already stores, and spawns each one
 * inside a tweened parent box placed by enemiesTransforms. setupEnemy writes the enemy stat values
 * into GameConstants. The start and back buttons hand control to another menu prefab and destroy
 * this menu's root object, while the buy button spends coins to unlock the current opponent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class SelectEnemyPlayerScript : MonoBehaviour {

    /// <summary>
    /// Found by tag in OnShow, which also captures their positions so transformPlayers can slide
    /// them back to the same spot.
    /// </summary>
    GameObject myPlayer;
	GameObject opponentPlayer;
	/// <summary>
	/// Holds only the most recently spawned parent box, because InstantiateMyEnemies overwrites it
	/// for each enemy.
	/// </summary>
	GameObject parentBox;
	Vector3 myPlayerPosition;
	Vector3 opponentPosition;
	public Text team1Name;
	public Text team2Name;

	public Avatar oppAvatar;
	public Avatar oldAvatar;
	public RuntimeAnimatorController rac;

	public Image team1Flag;
	public Image team2Flag;

	public Text RankLabel;
	public Text RankText;

	public Slider staminaSlider;
	public Slider powerSlider;
	public Slider defenseSlider;
	public Slider quicknessSlider;
	public Slider strengthSlider;

	int randonmAnimationCount;
	int playerPrice;
									

	public AudioClip swipeSound;

	public GameObject nextButton;
	public GameObject PlayerChangeButtons;
	public Material opponentsShortsMaterial;

	//Create a static reference to SelectEnemyPlayerScript(This Class)
	public static SelectEnemyPlayerScript Share;
	int MapNoPlayer;

	public GameObject enemy;
	/// <summary>
	/// Stops a repeated OnShow in MAP_MATCH from spawning the enemies a second time; OnHide clears
	/// it.
	/// </summary>
	bool enemyinstantiated=false;
	public int[] enemyPlayerNumber;
	GameObject menuPlayers;

	[HeaderAttribute("Place To instantiate Players")]
	public GameObject MenuPlayers;


	/// <summary>
	/// Indexed by enemy slot from 0 to TotalPlayers-1, so it needs at least TotalPlayers entries.
	/// </summary>
	public List<CustomTransform> enemiesTransforms = new List<CustomTransform>(); 
	public List<GameObject> Enemies = new List<GameObject>();


	/// <summary>
	/// Primary opponent id. It is copied back to ControllerScript.team2 on start and also keys the
	/// unlock price and the unlock item name.
	/// </summary>
	public int playerNum = 8;
	public int subPlayerNum = 2;


	/// <summary>
	/// Filled by GetEnemiesFromCustomArray with zero-based prefab indices; the spawn loop reads it
	/// from index 0.
	/// </summary>
	public List<int> selectedEnemies = new List<int>();  // store here the ids of enemies which are selected


	public void ShowPlayers()
	{
		MenuPlayers.SetActive (true);
	}

	/// <summary>
	/// Deactivates the holder only when its first child exists.
	/// </summary>
	public void HidePlayers()
	{
		if (MenuPlayers.transform.GetChild (0) ) {
			MenuPlayers.SetActive (false);
		}
	}

	void OnDestroy()
	{
	}

	/// <summary>
	/// Whichever instance ran Awake last is the one Share points to.
	/// </summary>
	void Awake()
	{
		Share = this;
	}

	/// <summary>
	/// Destroys TotalPlayers boxes under the holder's first child and the holder's second child. It
	/// expects the first child to have at least TotalPlayers children. Clearing enemyinstantiated
	/// lets the next MAP_MATCH OnShow spawn again.
	/// </summary>
	public void OnHide()
	{
		for(int i=0;i<GameConstants.TotalPlayers;i++)
		{
			Destroy (MenuPlayers.transform.GetChild (0).transform.GetChild (i).gameObject);

		}
		Destroy (MenuPlayers.transform.GetChild (1).gameObject);
		enemyinstantiated = false;
	}

	public void OnShow()
	{
		MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
		// A holder with one child or none means the menu players have not been created yet.
		if (MenuPlayers.transform.childCount <= 1) {
			PrefabsContainer.instance.instantiateMenuPlayers (MenuPlayers);
		}
		GameConstants.loadMySelectedTeam();

		enemyPlayerNumber = new int[GameConstants.TotalPlayers];


		// Needs an Animator on this object.
		oldAvatar = this.gameObject.GetComponent<Animator> ().avatar;

		if (GameObject.FindGameObjectWithTag ("Header") != null) {
			GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener> ().disableSettingButton ();
		}



		myPlayer = GameObject.FindGameObjectWithTag ("MenuPlayer");
		if (myPlayer) {
			myPlayerPosition = myPlayer.transform.position;
		}
		// Unlike myPlayer, this is used without a null check, so a figure tagged OponentTeam must
		// exist.
		opponentPlayer = GameObject.FindGameObjectWithTag ("OponentTeam");
		opponentPosition = opponentPlayer.transform.position;



		MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
		ControllerScript.team1 = GameConstants.mySelectedTeam;

		if (GameConstants.mode == GameConstants.GameMode.MAP_MATCH) {
			if (!enemyinstantiated) {
				GetEnemiesFromCustomArray ();
				enemyinstantiated = true;
			}
		} 
		else if(GameConstants.mode == GameConstants.GameMode.CLASHMODE)
		{

			// Clash mode spawns whatever enemies GameConstants already holds for each slot.
			for (int i = 0; i < GameConstants.TotalPlayers; i++) {
				
				InstantiateMyEnemies (enemiesTransforms [i], GameConstants.GetSelectedEnemy (i));
			}

		}
		else {
			// Other modes first copy the earlier team choices into playerNum and subPlayerNum,
			// then spawn the enemies from the map table.
			playerNum = ControllerScript.team2;
			subPlayerNum = ControllerScript.secTeam2;  

			GetEnemiesFromCustomArray ();
			Debug.Log ("i am here");
		}
		playerEffects ();
	}

	/// <summary>
	/// With a level that is not a multiple of 20, the primary enemy is the remainder; for example
	/// level 23 gives 3. If that equals either of the player's picks, or the level is a multiple of
	/// 20, it draws from 1 to 20 (Random.Range's int max is exclusive) until the value differs from
	/// both picks.
	/// </summary>
	void randomPrimaryEnemy()
	{
		if (GameConstants.MapLevelNo % 20 != 0) {
			playerNum = GameConstants.MapLevelNo % 20;

			if (playerNum == GameConstants.GetSelectedPlayer(0) || playerNum == GameConstants.GetSelectedPlayer(1)) {
				int  tempPlayerNum= Random.Range (1, 21);
				while (tempPlayerNum == GameConstants.GetSelectedPlayer(0) || tempPlayerNum == GameConstants.GetSelectedPlayer(1)) {
					tempPlayerNum = Random.Range (1, 21);
				}
				playerNum = tempPlayerNum;  
			}
		} else {
			int  tempPlayerNum= Random.Range (1, 21);
			while (tempPlayerNum == GameConstants.GetSelectedPlayer(0) || tempPlayerNum == GameConstants.GetSelectedPlayer(1)) {
				tempPlayerNum = Random.Range (1, 21);
			}
			playerNum = tempPlayerNum;  
		}
	}

	/// <summary>
	/// Follows the same rule as randomPrimaryEnemy, except the first value is always a random draw
	/// and it must also differ from playerNum. For example, with picks 3 and 7 and playerNum 5, any
	/// draw of 3, 5 or 7 is redrawn.
	/// </summary>
	void randomSecondaryEnemy()
	{
		if (GameConstants.MapLevelNo % 20 != 0) {
			subPlayerNum = Random.Range (1, 21);

			if (subPlayerNum == GameConstants.GetSelectedPlayer(0) || subPlayerNum == GameConstants.GetSelectedPlayer(1) || subPlayerNum == playerNum) {
				int  tempsubPlayerNum= Random.Range (1, 21);
				while (tempsubPlayerNum == GameConstants.GetSelectedPlayer(0) || tempsubPlayerNum == GameConstants.GetSelectedPlayer(1) || tempsubPlayerNum==playerNum) {
					tempsubPlayerNum = Random.Range (1, 21);
				}
				subPlayerNum = tempsubPlayerNum;
			}
		} else {
			int  tempsubPlayerNum= Random.Range (1, 21);
			while (tempsubPlayerNum == GameConstants.GetSelectedPlayer(0) || tempsubPlayerNum == GameConstants.GetSelectedPlayer(1) || tempsubPlayerNum==playerNum) {
				tempsubPlayerNum = Random.Range (1, 21);
			}
			subPlayerNum = tempsubPlayerNum;
		}
	}

    void Start () 
	{
		Time.timeScale = 1;
	}

	/// <summary>
	/// If an iTween is attached here, it is disabled and the slide-in plays again.
	/// </summary>
	void checkTweening()
	{
		if (this.GetComponent<iTween>()) {
			this.GetComponent<iTween>().enabled = false;

			transformPlayers ();
		}
	}

	/// <summary>
	/// Reads row MapLevelNo-1, so MapLevelNo must be at least 1. Columns 0 and 1 hold one-based ids
	/// that become prefab indices; a table entry of 5 selects Wrestlers[4].
	/// </summary>
	void GetEnemiesFromCustomArray()
	{
		int EnemyNo01;
		int EnemyNo02;

        EnemyNo01 = CanvasManager.Enemies[GameConstants.MapLevelNo - 1, 0];
		EnemyNo01 -= 1;

        EnemyNo02 = CanvasManager.Enemies[GameConstants.MapLevelNo - 1, 1];
		EnemyNo02 -= 1;

		selectedEnemies.Add (EnemyNo01);
		selectedEnemies.Add (EnemyNo02);

        for (int i = 0; i < GameConstants.TotalPlayers; i++) {
			// Storing slot i before spawning means the setupEnemy call inside
			// InstantiateMyEnemies, which reads slot 0, already sees the value after the first
			// pass.
			GameConstants.SetSelectedEnemy (i, selectedEnemies [i]);
			InstantiateMyEnemies (enemiesTransforms [i], selectedEnemies [i]);
		}


	}

	/// <summary>
	/// The wrestler's local transform is reset so that only the parent box's transform decides
	/// where it stands. The Animator controller is replaced with MenuAnimationController loaded
	/// from Resources.
	/// </summary>
	void InstantiateMyEnemies(CustomTransform tPlayer, int player)
	{
		parentBox = Instantiate (PrefabsContainer.instance.ParentBoxerPrefab);
		parentBox.transform.SetParent (MenuPlayers.transform.GetChild (0));

		enemy = Instantiate (PrefabsContainer.instance.Wrestlers [player]);
		GameConstants.primEnemyNum = playerNum;
		enemy.transform.SetParent (parentBox.transform);

		enemy.GetComponent<Animator> ().runtimeAnimatorController = Resources.Load ("MenuAnimationController") as RuntimeAnimatorController;

		enemy.transform.localScale = Vector3.one;
		enemy.transform.localPosition = Vector3.zero;
		enemy.transform.localEulerAngles = Vector3.zero;


		// Position and scale are set locally, but the rotation is set in world Euler angles.
		parentBox.transform.localPosition = tPlayer.position;
		parentBox.transform.eulerAngles = tPlayer.rotation;
		parentBox.transform.localScale = tPlayer.scale;


		// The tween starts 50 degrees short on y; for example, a rotation of (0,180,0) turns in
		// from (0,130,0).
		Vector3 from = new Vector3 (tPlayer.rotation.x, tPlayer.rotation.y-50f, tPlayer.rotation.z);
		parentBox.GetComponent<TweenRotation> ().from = from;
		parentBox.GetComponent<TweenRotation> ().to = tPlayer.rotation;

        parentBox.GetComponent<TweenRotation>().enabled = true;

		// In MAP_MATCH the team 2 name is left unchanged; other modes show the name for playerNum.
		if (GameConstants.mode == GameConstants.GameMode.MAP_MATCH) {
        }else {
			team2Name.text = ControllerScript.getPlayerNameInt (playerNum);
        }

		// Runs once per spawned enemy and always uses slot 0, so each call writes the same stats.
		setupEnemy (GameConstants.GetSelectedEnemy(0));
    }

	/// <summary>
	/// With quickness 70, defence 75, stamina 85 and strength 75, the average is
	/// (0.70+0.75+0.85+0.75)/4 = 0.7625.
	/// </summary>
	void SetupValues()
	{
        Debug.Log(strengthSlider.value);
        // Averages the four enemy stats and scales them from 0-100 to the slider's 0-1 range.
        strengthSlider.value = (GameConstants.ENEMY_QUICKNESS_VALUE / 100f + GameConstants.ENEMY_DEFENCE_VALUE / 100f + GameConstants.ENEMY_STAMINA_VALUE / 100f + GameConstants.ENEMY_STRENGTH_VALUE / 100f) / 4f;
        Debug.Log(strengthSlider.value);
        // The child takes the box's controller, and Rebind makes the box's Animator rebuild its
        // bindings over the changed hierarchy.
        enemy.GetComponent<Animator> ().runtimeAnimatorController = parentBox.GetComponent<Animator> ().runtimeAnimatorController;
		parentBox.GetComponent<Animator> ().Rebind ();

		transformPlayers ();
	}

	// Update is called once per frame
	void Update () {



	}

	/// <summary>
	/// MAP_MATCH scales stats with the level; level 10 gives 50 for defence, stamina and strength
	/// and 80 for quickness. Clash mode uses the match number, and any other number gets the same
	/// values as match 1. Other modes look up the opponent number from 0 to 15, and any other
	/// number leaves the previous values in place.
	/// </summary>
	void setupEnemy(int OpponentNumber) {

		if (GameConstants.mode == GameConstants.GameMode.MAP_MATCH) {
			GameConstants.ENEMY_DEFENCE_VALUE = 30 + GameConstants.MapLevelNo * 2;
			GameConstants.ENEMY_STAMINA_VALUE = 30 + GameConstants.MapLevelNo * 2;
			GameConstants.ENEMY_STRENGTH_VALUE = 30 + GameConstants.MapLevelNo * 2;
			GameConstants.ENEMY_QUICKNESS_VALUE = 60 + GameConstants.MapLevelNo * 2;
		} else if (GameConstants.mode == GameConstants.GameMode.CLASHMODE) {
			switch (ClashConstants.matchNumber)
			{
			case 1:
				GameConstants.ENEMY_DEFENCE_VALUE = 75;
				GameConstants.ENEMY_STAMINA_VALUE = 85;
				GameConstants.ENEMY_STRENGTH_VALUE =75;
				GameConstants.ENEMY_QUICKNESS_VALUE =70;
				break;
			case 2:
				GameConstants.ENEMY_DEFENCE_VALUE = 90;
				GameConstants.ENEMY_STAMINA_VALUE =85;
				GameConstants.ENEMY_STRENGTH_VALUE = 90;
				GameConstants.ENEMY_QUICKNESS_VALUE =75;
				break;
			case 3:
				GameConstants.ENEMY_DEFENCE_VALUE = 90;
				GameConstants.ENEMY_STAMINA_VALUE = 85;
				GameConstants.ENEMY_STRENGTH_VALUE = 90;
				GameConstants.ENEMY_QUICKNESS_VALUE =75;
				break;
			default:
				GameConstants.ENEMY_DEFENCE_VALUE = 75;
				GameConstants.ENEMY_STAMINA_VALUE = 85;
				GameConstants.ENEMY_STRENGTH_VALUE = 75;
				GameConstants.ENEMY_QUICKNESS_VALUE =70;
				break;
			}

		} else {
			switch (OpponentNumber) {

                case 15:
			GameConstants.ENEMY_DEFENCE_VALUE = 90;
			GameConstants.ENEMY_STAMINA_VALUE = 85;
			GameConstants.ENEMY_STRENGTH_VALUE = 90;
			GameConstants.ENEMY_QUICKNESS_VALUE = 75;
			break;

                case 14:
                    GameConstants.ENEMY_DEFENCE_VALUE = 90;
                    GameConstants.ENEMY_STAMINA_VALUE = 85;
                    GameConstants.ENEMY_STRENGTH_VALUE = 90;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 75;
                    break;

                case 13:
                    GameConstants.ENEMY_DEFENCE_VALUE = 75;
                    GameConstants.ENEMY_STAMINA_VALUE = 85;
                    GameConstants.ENEMY_STRENGTH_VALUE = 75;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 70;
                    break;

                case 12:
                    GameConstants.ENEMY_DEFENCE_VALUE = 75;
                    GameConstants.ENEMY_STAMINA_VALUE = 85;
                    GameConstants.ENEMY_STRENGTH_VALUE = 75;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 70;
                    break;

                case 11:
                    GameConstants.ENEMY_DEFENCE_VALUE = 60;
                    GameConstants.ENEMY_STAMINA_VALUE = 70;
                    GameConstants.ENEMY_STRENGTH_VALUE = 50;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 55;

			break;

                case 10:
                    GameConstants.ENEMY_DEFENCE_VALUE = 80;
                    GameConstants.ENEMY_STAMINA_VALUE = 75;
                    GameConstants.ENEMY_STRENGTH_VALUE = 80;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 75;
                    break;

                case 9:
                    GameConstants.ENEMY_DEFENCE_VALUE = 72;
                    GameConstants.ENEMY_STAMINA_VALUE = 70;
                    GameConstants.ENEMY_STRENGTH_VALUE = 65;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 67;

                    break;

                case 8:
			GameConstants.ENEMY_DEFENCE_VALUE = 75;
			GameConstants.ENEMY_STAMINA_VALUE = 85;
			GameConstants.ENEMY_STRENGTH_VALUE = 75;
			GameConstants.ENEMY_QUICKNESS_VALUE = 70;

			break;
                case 7:
			GameConstants.ENEMY_DEFENCE_VALUE = 70;
			GameConstants.ENEMY_STAMINA_VALUE = 80;
			GameConstants.ENEMY_STRENGTH_VALUE = 60;
			GameConstants.ENEMY_QUICKNESS_VALUE = 60;

			break;
                case 6:
			GameConstants.ENEMY_DEFENCE_VALUE = 65;
			GameConstants.ENEMY_STAMINA_VALUE = 65;
			GameConstants.ENEMY_STRENGTH_VALUE = 60;
			GameConstants.ENEMY_QUICKNESS_VALUE = 60;

			break;
                case 5:
			GameConstants.ENEMY_DEFENCE_VALUE = 50;
			GameConstants.ENEMY_STAMINA_VALUE = 60;
			GameConstants.ENEMY_STRENGTH_VALUE = 40;
			GameConstants.ENEMY_QUICKNESS_VALUE = 50;

                        break;

                case 4:
                    GameConstants.ENEMY_DEFENCE_VALUE = 45;
                    GameConstants.ENEMY_STAMINA_VALUE = 40;
                    GameConstants.ENEMY_STRENGTH_VALUE = 30;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 45;

                    break;

                case 3:
                    GameConstants.ENEMY_DEFENCE_VALUE = 40;
                    GameConstants.ENEMY_STAMINA_VALUE = 30;
                    GameConstants.ENEMY_STRENGTH_VALUE = 25;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 40;

                    break;

                case 2:
                    GameConstants.ENEMY_DEFENCE_VALUE = 30;
                    GameConstants.ENEMY_STAMINA_VALUE = 40;
                    GameConstants.ENEMY_STRENGTH_VALUE = 35;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 40;

                    break;

                case 1:
                    GameConstants.ENEMY_DEFENCE_VALUE = 40;
                    GameConstants.ENEMY_STAMINA_VALUE = 30;
                    GameConstants.ENEMY_STRENGTH_VALUE = 25;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 40;

                    break;

                case 0:
                    GameConstants.ENEMY_DEFENCE_VALUE = 40;
                    GameConstants.ENEMY_STAMINA_VALUE = 30;
                    GameConstants.ENEMY_STRENGTH_VALUE = 25;
                    GameConstants.ENEMY_QUICKNESS_VALUE = 40;

                    break;
			}
		
	}


	}

	/// <summary>
	/// Moves each figure to an offset start position and tweens it back over 0.175 s to the
	/// position captured in OnShow. Calling this before OnShow has stored myPlayerPosition and
	/// opponentPosition would tween toward the zero vector.
	/// </summary>
	void transformPlayers()
	{
		if (myPlayer) {
			// The player starts 2 units right and 4 back, and only x and z are tweened home.
			myPlayer.transform.position = new Vector3 (myPlayerPosition.x + 2f, myPlayerPosition.y, myPlayerPosition.z - 4f);
			iTween.MoveTo (myPlayer, iTween.Hash ("x", myPlayerPosition.x, "z",  myPlayerPosition.z, "easetype", iTween.EaseType.easeInOutSine, "time", 0.175f));
		}
		if (opponentPlayer) {
			// The opponent starts 12 units left and 3 back.
			opponentPlayer.transform.position = new Vector3 (opponentPosition.x - 12f, opponentPosition.y, opponentPosition.z - 3f);
			iTween.MoveTo (opponentPlayer, iTween.Hash ("x", opponentPosition.x, "z", opponentPosition.z, "easetype", iTween.EaseType.easeInOutSine, "time", 0.175f));
		}
    }

	/// <summary>
	/// Sends the chosen opponents to ControllerScript and opens the combo selection menu before
	/// this menu's root is destroyed.
	/// </summary>
	public void startMatchButtonClicked()
	{
		ControllerScript.team2 = playerNum;
        ControllerScript.secTeam2 = subPlayerNum;

		Instantiate (PrefabsContainer.instance.ComboSelectionMenu);
		MenuManager.state = MenuManager.MenuState.COMBO_SELECTION;
		MenuManager.subState = MenuManager.SubMenuState.VERSUS;
		Destroy (this.transform.root.gameObject);
    }


	public void backButtonClicked()
	{
        // The first three checks are separate ifs and the rest form one chain. Since mode holds a
        // single value, at most one menu is created.
        if (GameConstants.mode == GameConstants.GameMode.VERSUS) {
            Instantiate (PrefabsContainer.instance.MainMenuPrefab);
        }

        if (GameConstants.mode == GameConstants.GameMode.MAP_MATCH) {
			Instantiate (PrefabsContainer.instance.mapMenu);
		}


		if (GameConstants.mode == GameConstants.GameMode.CLASHMODE) {
			Instantiate (PrefabsContainer.instance.clashModeMenu);
		}

		if (GameConstants.mode == GameConstants.GameMode.DAILY_CHALLENGE) {
            // A static flag, so it outlives this menu's destruction.
            resetDailyChallenge = true;
			Instantiate (PrefabsContainer.instance.MainMenuPrefab);
		}

		else if (GameConstants.mode == GameConstants.GameMode.SUDDEN_DEATH) {
			Instantiate (Resources.Load ("Menus/SuddenDeathTournament"));
		}

		else if (GameConstants.mode == GameConstants.GameMode.LEAGUE) {
			Instantiate (Resources.Load ("Menus/CountrySelectionMenu"));
		} 

		else if (GameConstants.mode == GameConstants.GameMode.WORLDCUP) {
			Instantiate (Resources.Load ("Menus/wcGroupStage"));
		}

		// Destroy takes effect at the end of the frame, so the header coin update below still
		// runs.
		Destroy (this.transform.root.gameObject);

		if (GameObject.FindGameObjectWithTag ("Header") != null) {
			GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener> ().updateCoins ();
		}
    }

	/// <summary>
	/// For example, with a price of 500 and 320 coins, neededCoins becomes 180 and the dialog
	/// opens. Otherwise the coins are deducted and "Opponent_" plus playerNum is unlocked.
	/// </summary>
	public void buyButtonClicked()
	{
		updateEnemyPrice();
		if (GameConstants.getCoins () >= playerPrice) {
			GameConstants.updateCoins(GameConstants.getCoins () - playerPrice);
			GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener> ().updateCoins ();
			GameConstants.unlockItem ("Opponent_" + playerNum);
        } else {
			GameConstants.neededCoins = playerPrice - GameConstants.getCoins ();
			// The handler unsubscribes itself when confirm is pressed, so each dialog adds it once
			// and removes it once.
			InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
			InsufficientAmountDialogListener.descriptionText = "InSufficient Coins";
			InsufficientAmountDialogListener.enableCloseButton = true;
			Instantiate (PrefabsContainer.instance.InsufficientAmountDialogue);
		}
    }

	void AlertDialogConfirmButtonClicked()
	{
		InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
	}

	void updateEnemyPrice()
	{
		// playerNum must be a valid index into unlockEnemyPrice.
		playerPrice = itemsPriceMenu.unlockEnemyPrice [playerNum];
	}

	void updateLanguage()
	{
	}
	
	/// <summary>
	/// Copies the public fields that GetFields returns by default onto a new component of the same
	/// type; properties are not copied. This object's Animator is destroyed first, whatever the
	/// component type is.
	/// </summary>
	Component CopyComponent(Component original, GameObject destination)
	{
	        System.Type type = original.GetType();
		Destroy (this.gameObject.GetComponent<Animator> ());
		
		Component copy = destination.AddComponent(type);
		System.Reflection.FieldInfo[] fields = type.GetFields();
		foreach (System.Reflection.FieldInfo field in fields)
		{
			field.SetValue(copy, field.GetValue(original));
		}
		return copy;
	}

	public static bool resetDailyChallenge=false;

	void playerEffects()
	{
		// Draws r from 0 to 7 and maps 2 to 5 onto 1, leaving 0, 1, 6 and 7 as they are.
		int r = Random.Range (0, 8);
		if (r > 1 && r < 6) {
			r = 1;
		}
	}
    public void DestroyEnemyPlayers()
    {
        // Destroy is deferred to the end of the frame, so removing the children while looping over
        // them does not disturb the loop.
        foreach (Transform box in MenuPlayers.transform.GetChild (0))
            Destroy(box.gameObject);
    }

	/// <summary>
	/// Serializable so the inspector can edit the entries. Rotation holds Euler angles in degrees,
	/// which InstantiateMyEnemies applies to eulerAngles.
	/// </summary>
	[System.Serializable]
	public class CustomTransform
	{
		public Vector3 position;
		public Vector3 rotation;
		public Vector3 scale;
	}
}
