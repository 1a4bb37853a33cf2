/*
 * Plays the pre-match entrance: the player group performs and then walks forward, and afterwards
 * the enemy group does the same while the camera switches to it. Awake activates the mode object
 * that matches GameConstants.entranceMode and takes its player root, enemy root and spawner
 * scripts. Timing runs on Invoke: AnimatePlayer fires 0.1 s after Start and ChangePlayerState 6.4
 * s after that. AnimateEnemy, once called, schedules ChangeEnemyState 6.4 s later. Update moves
 * whichever root the start flags select along its own forward axis at speed.
 */
using System.Collections.Generic;
using UnityEngine;

public class EntranceMover : MonoBehaviour {
    [System.Serializable]
    public class ModesReferences{
        public GameObject MainObjectOfMode;
        public GameObject Player;
        public GameObject Enemy;
        public enum Mode{
            Dance,
            Car,
            Bike,
            Skateboard
        }
        public Mode eMode;
    }
    
    public List<ModesReferences> modesAndReferences = new List<ModesReferences>();
    private int currentModeIndex;

	/// <summary>
	/// Units per second along the moving root's local forward. Bike and Car add 1 when walking
	/// starts, so 2 becomes 3, and the enemy phase keeps that value.
	/// </summary>
	public float speed = 2;
	
	/// <summary>
	/// Set only in Start, ChangePlayerState and ChangeEnemyState, and never both true there. Update
	/// checks the player flag first.
	/// </summary>
	public bool startMovePlayer;
	public bool startMoveEnemy;

	public RuntimeAnimatorController entranceAnim;

	public Animator[] playerAnim;
	public Animator[] enemyAnim;

	public GameObject player;
	public GameObject enemy;
	public GameObject onPlayersDance;
	public GameObject onCar;
	public GameObject onBike;
	public GameObject onSkateboard;
	public int minActionBlend;
	public int maxActionBlend;	

    public static EntranceMover instance;
	private float timeToWait = 0.5f;

    public Texture [] pavementTextures;
    public Material pavementMaterial;
    private float nextSeconds;
	private int pNumber;
	public int randomBlend;
    //Extra Elements References

    GameObject carModel;
    GameObject carModelEnemy;
    Animator carAnimator;
    Animator carAnimatorEnemy;

    GameObject bikeModel;
    GameObject bikeModelEnemy;
    Animator bikeAnimator;
    Animator bikeAnimatorEnemy;

    GameObject skateboardModel;
    GameObject skateboardModelEnemy;
    Animator skateboardAnimator;
    Animator skateboardAnimatorEnemy;

    private PlayerInstantiationScript playerInstantiationScript;
    // Use this for initialization
	void Awake(){
		if(instance == null){

			instance = this;
		}
		AssignNecessaryVariables();

	}

    void AssignNecessaryVariables()
    {
        for (int i = 0; i < modesAndReferences.Count; i++)
        {
            // The two enums are different types, so they are compared by name. Entries that don't
            // match are deactivated. If no entry matches, player and enemy keep their inspector
            // values.
            if (modesAndReferences[i].eMode.ToString() == GameConstants.entranceMode.ToString())
            {
                currentModeIndex = i;
                modesAndReferences[i].MainObjectOfMode.SetActive(true);
                player = modesAndReferences[i].Player;
                enemy = modesAndReferences[i].Enemy;
                playerInstantiationScript = modesAndReferences[i].MainObjectOfMode.GetComponentInChildren<PlayerInstantiationScript>();
                entranceEnemyInstantiateScript = modesAndReferences[i].MainObjectOfMode.GetComponentInChildren<EntranceEnemyInstantiate>();

            }
            else
            {
                modesAndReferences[i].MainObjectOfMode.SetActive(false);

            }
        }
    }

	void Start () {


        if (GameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            Debug.Log("This is Tutorial mode");
            // Destroy takes effect at the end of the frame, so the rest of Start still runs.
            Destroy(this.gameObject);
        }
		startMovePlayer = startMoveEnemy = false;
		playerAnim = new Animator[GameConstants.TotalPlayers];
	    enemyAnim = new Animator[GameConstants.TotalPlayers];

		// Replaces the reference found in Awake with the first active one under this object.
		playerInstantiationScript = GetComponentInChildren<PlayerInstantiationScript>();
        List<GameObject> players = new List<GameObject>();
		players = playerInstantiationScript.Players;
		 player.gameObject.SetActive(true);
		 enemy.gameObject.SetActive(false);
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			// The spawner's anim array must already hold TotalPlayers entries when Start runs.
			playerAnim[i] = playerInstantiationScript.anim[i];
		}
		
        
		// The rest of the timeline is driven by further Invoke calls made from AnimatePlayer.
		Invoke("AnimatePlayer",0.1f);
		
	}
	
	void AnimatePlayersFor(string mode){
		// For example, "Bike" becomes the Animator bool "PlayerBike".
		mode = "Player"+mode;
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			playerAnim[i].SetBool(mode,true);
		}
	}
	void AnimatePlayer()
    {
         switch(GameConstants.entranceMode){
            case(GameConstants.EntranceModes.Dance):
				AnimatePlayersFor("Dance");
                break;
            case(GameConstants.EntranceModes.Bike):
				AnimatePlayersFor("Bike");
                // The prop is the mode object's first extra element; its Animator is needed again
                // when walking starts.
                bikeModel = modesAndReferences[currentModeIndex].MainObjectOfMode.GetComponent<EntranceExtraElements>().extraElements[0];
                bikeAnimator = bikeModel.GetComponent<Animator>();
                break;
            case(GameConstants.EntranceModes.Car):
				AnimatePlayersFor("Car");
                carModel = modesAndReferences[currentModeIndex].MainObjectOfMode.GetComponent<EntranceExtraElements>().extraElements[0];
                carAnimator = carModel.GetComponent<Animator>();
                break;
            case(GameConstants.EntranceModes.Skateboard):
				AnimatePlayersFor("Skateboard");
                skateboardModel = modesAndReferences[currentModeIndex].MainObjectOfMode.GetComponent<EntranceExtraElements>().extraElements[0];
                skateboardAnimator = skateboardModel.GetComponent<Animator>();
                break;
            default:
				AnimatePlayersFor("Dance");
                break;
        }
		
		minActionBlend = 0;
		maxActionBlend = 6;

		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
          // The +1 is there because integer Random.Range excludes its max, so the action blend
          // runs from 0 to 6.
          randomBlend = Random.Range(minActionBlend, maxActionBlend + 1);
          playerAnim[i].SetFloat("BlendValue", randomBlend);
         
		}

        Invoke("ChangePlayerState",6.4f);
    }

	void ChangePlayerState(){
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
		  playerAnim[i].SetBool("Walking",true);
		}

		int minWalkBlend = 0,maxWalkBlend = 6;

		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
          // The max is not widened here, so the walk blend runs from 0 to 5.
          randomBlend = Random.Range(minWalkBlend, maxWalkBlend);
		  playerAnim[i].SetFloat("BlendValue", randomBlend);	
		}
		// Props start moving in the same step in which the wrestlers begin walking.
		ChangeStateOfExtraElements();
		startMovePlayer = true;
		startMoveEnemy = false;

    }


    void ChangeStateOfExtraElements()
    {
        switch (GameConstants.entranceMode)
        {
            case (GameConstants.EntranceModes.Dance):
                break;
            case (GameConstants.EntranceModes.Bike):
                bikeAnimator.SetBool("Walking", true);
                // Enables the TweenRotation components found under the bike prop.
                TweenRotation[] tweenRotation_bike = bikeModel.GetComponentsInChildren<TweenRotation>();
                for (int i = 0; i < tweenRotation_bike.Length; i++)
                {
                    tweenRotation_bike[i].enabled = true;
                }
                speed++;
                break;
            case (GameConstants.EntranceModes.Car):
                carAnimator.SetBool("Walking", true);
                TweenRotation[] tweenRotation_car = carModel.GetComponentsInChildren<TweenRotation>();
                for (int i = 0; i < tweenRotation_car.Length; i++)
                {
                    tweenRotation_car[i].enabled = true;
                }
                speed++;
                break;
            case (GameConstants.EntranceModes.Skateboard):
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Set in Awake from the active mode object; AnimateEnemy reads its Enemies list.
    /// </summary>
    public EntranceEnemyInstantiate entranceEnemyInstantiateScript;
    public void AnimateEnemy()
    {
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			// Requires EntranceEnemyInstantiate to have spawned its Enemies for the matching mode.
			enemyAnim[i] = entranceEnemyInstantiateScript.Enemies[i].GetComponent<Animator>();
		}
        // Swaps the visible group: the player root is hidden and the enemy root is shown.
        player.SetActive(false);
        enemy.SetActive(true);
        switch (GameConstants.entranceMode)
        {
            case (GameConstants.EntranceModes.Dance):
				AnimateEnemiesFor("Dance");
                break;
            case (GameConstants.EntranceModes.Bike):
				AnimateEnemiesFor("Bike");
                bikeModelEnemy = modesAndReferences[currentModeIndex].MainObjectOfMode.GetComponent<EntranceExtraElements>().extraElements[0];
                bikeAnimatorEnemy = bikeModelEnemy.GetComponent<Animator>();
                break;
            case (GameConstants.EntranceModes.Car):
				AnimateEnemiesFor("Car");
                // The enemy's car is the second extra element. Bike and skateboard reuse slot 0,
                // the same prop the player used.
                carModelEnemy = modesAndReferences[currentModeIndex].MainObjectOfMode.GetComponent<EntranceExtraElements>().extraElements[1];
                carAnimatorEnemy = carModelEnemy.GetComponent<Animator>();
                break;
            case (GameConstants.EntranceModes.Skateboard):
				AnimateEnemiesFor("Skateboard");
                skateboardModelEnemy = modesAndReferences[currentModeIndex].MainObjectOfMode.GetComponent<EntranceExtraElements>().extraElements[0];
                skateboardAnimatorEnemy = skateboardModelEnemy.GetComponent<Animator>();
                break;
            default:
				AnimateEnemiesFor("Dance");
                break;
        }
		minActionBlend = 0;
		maxActionBlend = 6;
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			 // Inclusive of maxActionBlend, as for the players: 0 to 6.
			 randomBlend = Random.Range(minActionBlend, maxActionBlend + 1);
			 enemyAnim[i].SetFloat("BlendValue", randomBlend);
		}
		
        Invoke("ChangeEnemyState", 6.4f);
    }

	void AnimateEnemiesFor(string mode){
		mode = "Player"+mode;
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			enemyAnim[i].SetBool(mode, true);
		}
	}
    void ChangeEnemyState()
    {
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			enemyAnim[i].SetBool("Walking",true);
		}

		int minWalkBlend = 0,maxWalkBlend = 6;
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			randomBlend = Random.Range(minWalkBlend, maxWalkBlend);
			enemyAnim[i].SetFloat("BlendValue", randomBlend);
		}
		

        Enemy_ChangeStateOfExtraElements();
       
        startMovePlayer = false;
        startMoveEnemy = true;
        // Makes EntranceCamera follow its enemy focus from the next LateUpdate.
        EntranceCamera.instance.isEnemyActive = true;
    }

    void Enemy_ChangeStateOfExtraElements()
    {
        switch (GameConstants.entranceMode)
        {
            case (GameConstants.EntranceModes.Dance):
                break;
            case (GameConstants.EntranceModes.Bike):
                bikeAnimatorEnemy.SetBool("Walking", true);
                TweenRotation[] TweenRotation_Enemy_bike = bikeModelEnemy.GetComponentsInChildren<TweenRotation>();
                for (int i = 0; i < TweenRotation_Enemy_bike.Length; i++)
                {
                    TweenRotation_Enemy_bike[i].enabled = true;
                }
                break;
            case (GameConstants.EntranceModes.Car):
                carAnimatorEnemy.SetBool("Walking", true);
                TweenRotation[] TweenRotation_Enemy_car = carModelEnemy.GetComponentsInChildren<TweenRotation>();
                for (int i = 0; i < TweenRotation_Enemy_car.Length; i++)
                {
                    TweenRotation_Enemy_car[i].enabled = true;
                }
                break;
            case (GameConstants.EntranceModes.Skateboard):
                // Uses the skateboardAnimator cached by AnimatePlayer, so the player phase must
                // have run first.
                skateboardAnimator.SetBool("Walking", true);
                break;
            default:
                break;
        }
    }
    // Update is called once per frame
    void Update () {
		if(startMovePlayer){
			// Each frame moves speed × deltaTime: at 3 units/s and 60 fps, that is 0.05 per frame.
			player.transform.Translate(Vector3.forward *speed*Time.deltaTime,Space.Self);
		}else if(startMoveEnemy){
			enemy.transform.Translate(Vector3.forward*speed*Time.deltaTime,Space.Self);
		}
	}
	
}
