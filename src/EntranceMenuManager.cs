/*
 * Menu where the entrance style is picked. Start builds one preview set per style: dancers under
 * the EntranceTarget object, and riders parented inside a car and a bike. It then selects Dance
 * and then Car, which leaves Car chosen. Each Select method writes GameConstants.entranceMode,
 * shows only that style's objects and moves the selector image onto its button. Depending on the
 * flag set by ShouldLoadGameplay, DoneButton either loads gameplay and destroys the previews or
 * steps back through ZUIManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class EntranceMenuManager : MonoBehaviour {
	private enum EntranceMode
	{
	  None,
	  Dance,
	  Car,
	  Bike
	}
	
	EntranceMode state;
	GameConstants.EntranceModes eMode;
	public GameObject danceButton;
	public GameObject carButton;
	public GameObject bikeButton;

	public GameObject targetPosition;
	/// <summary>
	/// Characters separate from the previews; Start and OnShow turn on their dance flag.
	/// </summary>
	public GameObject[] MenuDancingCharacters;
	[SerializeField] GameObject[] dancePlayers;
	[SerializeField] GameObject[] carPlayers;
	[SerializeField] GameObject[] bikePlayers;

	[System.Serializable]
	public class PlayersTransform{

		public Vector3 position;
		public Vector3 rotation;
		public Vector3 scale;
	}

	GameObject car;
	GameObject bike;
	public List<PlayersTransform> carPlayersTransform = new List<PlayersTransform>();
	public List<PlayersTransform> bikePlayersTransform = new List<PlayersTransform>();
	[SerializeField] Animator [] dancePlayersAnim;
	[SerializeField] Animator [] carPlayersAnim;
	[SerializeField] Animator [] bikePlayersAnim;
	public AudioClip carSound;
	public AudioClip bikeSound;
	AudioSource audioSource;

	public Image selector;

	public bool shouldLoadGameplay;

    /// <summary>
    /// Sized by TotalPlayers when the component is created; OnShow fills it lazily.
    /// </summary>
    private Animator[] menuDancingCharacters_Animator = new Animator[GameConstants.TotalPlayers];
	void OnEnable(){

	}

	void OnDisable(){

	}
	void Start () {
		dancePlayers = new GameObject[GameConstants.TotalPlayers];
		carPlayers = new GameObject[GameConstants.TotalPlayers];
		bikePlayers = new GameObject[GameConstants.TotalPlayers];
		dancePlayersAnim = new Animator[GameConstants.TotalPlayers];
		carPlayersAnim = new Animator[GameConstants.TotalPlayers];
		bikePlayersAnim = new Animator[GameConstants.TotalPlayers];
		
		// Found before InitialiseAllMenuItems, which parents every preview under it.
		targetPosition = GameObject.FindGameObjectWithTag("EntranceTarget");
		selector.transform.position = danceButton.transform.position;

		eMode = GameConstants.EntranceModes.None;
		audioSource = GetComponent<AudioSource>();
		// Must come before the Select calls, which toggle the car and bike created here. Calling
		// Dance and then Car leaves Car selected, and plays the car sound when sound is on.
		InitialiseAllMenuItems();
		SelectDancesEntrance();
		SelectCarEntrance();
		for (int i = 0; i < MenuDancingCharacters.Length; i++)
		{
			MenuDancingCharacters[i].GetComponent<Animator>().SetBool("PlayerDance",true);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnShow()
    {
        for (int i = 0; i < GameConstants.TotalPlayers; i++)
        {
            // Caches each Animator once; MenuDancingCharacters needs at least TotalPlayers
            // entries.
            if (menuDancingCharacters_Animator[i] == null)
            {
                menuDancingCharacters_Animator[i] = MenuDancingCharacters[i].GetComponent<Animator>();
            }
        }

        for (int i = 0; i < menuDancingCharacters_Animator.Length; i++)
        {
            menuDancingCharacters_Animator[i].SetBool("PlayerDance", true);
        }
    }
	void InitialiseAllMenuItems(){
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			GameObject dancePlayer = Instantiate(PrefabsContainer.instance.Wrestlers[i]);
			dancePlayer.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("MenuEntrance") as RuntimeAnimatorController;

			dancePlayer.transform.parent = targetPosition.transform;
			dancePlayer.transform.localPosition = Vector3.zero;
			dancePlayer.transform.localEulerAngles = Vector3.zero;
			dancePlayer.transform.localScale = Vector3.one;
			// Dancers stand 2 units apart along the target's local x: slot 0 at 0, slot 3 at 6.
			dancePlayer.transform.localPosition = new Vector3(2 * i, 0, 0);
			dancePlayers[i] = dancePlayer;
			dancePlayersAnim[i] = dancePlayer.GetComponent<Animator>();
			// Integer Random.Range excludes its max, so BlendValue is 0 or 1.
			int index = Random.Range(0, 2);
			dancePlayersAnim[i].SetBool("PlayerDance", true);
			dancePlayersAnim[i].SetFloat("BlendValue", index);
		}
		car = Instantiate(PrefabsContainer.instance.EntranceCar, targetPosition.transform.position, Quaternion.identity);

        car.transform.parent = targetPosition.transform;
        car.transform.localPosition = Vector3.zero;
        // The car is turned 90 degrees about local y; the bike keeps zero rotation.
        car.transform.localEulerAngles = new Vector3(0, 90, 0);
        car.transform.localScale = Vector3.one;
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
		
		carPlayers[i] = Instantiate(PrefabsContainer.instance.Wrestlers[i]);
		carPlayers[i].GetComponent<Animator>().runtimeAnimatorController = Resources.Load("MenuEntrance") as RuntimeAnimatorController;
		 carPlayersAnim[i] = carPlayers[i].GetComponent<Animator>();
		 carPlayersAnim[i].SetBool("PlayerCar", true);

		// Riders are children of the car or bike, so hiding the vehicle hides them. Dancers sit
		// directly under the target and are toggled one by one.
		carPlayers[i].transform.parent = car.transform;
		// carPlayersTransform and bikePlayersTransform each need at least TotalPlayers entries.
		carPlayers[i].transform.localPosition = carPlayersTransform[i].position;
		carPlayers[i].transform.localEulerAngles = carPlayersTransform[i].rotation;
		carPlayers[i].transform.localScale = carPlayersTransform[i].scale;


		}

		bike = Instantiate(PrefabsContainer.instance.EntranceBike, targetPosition.transform.position, Quaternion.identity);

        bike.transform.parent = targetPosition.transform; 
        bike.transform.localPosition = Vector3.zero;
        bike.transform.localEulerAngles = Vector3.zero;
        bike.transform.localScale = Vector3.one;

		for (int i = 0; i < GameConstants.TotalPlayers; i++){

		bikePlayers[i] = Instantiate(PrefabsContainer.instance.Wrestlers[i]);
		bikePlayers[i].GetComponent<Animator>().runtimeAnimatorController = Resources.Load("MenuEntrance") as RuntimeAnimatorController;
		bikePlayers[i].transform.parent = bike.transform;
		bikePlayersAnim[i] = bikePlayers[i].GetComponent<Animator>();
		bikePlayersAnim[i].SetBool("PlayerBike", true);
		bikePlayers[i].transform.localPosition = bikePlayersTransform[i].position;
		bikePlayers[i].transform.localEulerAngles = bikePlayersTransform[i].rotation;
		bikePlayers[i].transform.localScale = bikePlayersTransform[i].scale;

		}


	}

	public void SelectDancesEntrance(){
		
		if (eMode == GameConstants.EntranceModes.Dance)
		return;
		
		// This shared setting is what EntranceMover and EntranceEnemyInstantiate read to choose
		// the mode.
		GameConstants.entranceMode = GameConstants.EntranceModes.Dance;
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			dancePlayers[i].SetActive(true);
			// Each time Dance is selected, every dancer gets a fresh blend of 0 or 1.
			int index = Random.Range(0, 2);
			dancePlayersAnim[i].SetBool("PlayerDance", true);
			dancePlayersAnim[i].SetFloat("BlendValue", index);
		}
		car.SetActive(false);
		bike.SetActive(false);
		selector.transform.position = danceButton.transform.position;
		
	}

	public void SelectCarEntrance(){
		if (eMode == GameConstants.EntranceModes.Car)
		return;

		GameConstants.entranceMode = GameConstants.EntranceModes.Car;
		car.SetActive(true);
		bike.SetActive(false);
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			// Neither vehicle preview shows dancers, so all of them are hidden.
			dancePlayers[i].SetActive(false);
			carPlayersAnim[i].SetBool("PlayerCar", true);
		}
		if (ControllerScript.isSoundOn())
		{
			audioSource.PlayOneShot(carSound);
		}
		selector.transform.position = carButton.transform.position;
	}

	public void SelectBikeEntrance	(){
		
		if (eMode == GameConstants.EntranceModes.Bike)
		return;
		
		GameConstants.entranceMode = GameConstants.EntranceModes.Bike;
		car.SetActive(false);
		bike.SetActive(true);
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			dancePlayers[i].SetActive(false);
			bikePlayersAnim[i].SetBool("PlayerBike", true);

		}
		if (ControllerScript.isSoundOn())
		{
			audioSource.PlayOneShot(bikeSound);
		}
		selector.transform.position = bikeButton.transform.position;
		
	}
	public void DoneButton(){
		if(shouldLoadGameplay){
			ControllerScript.LoadGamePlayScene();
			DestroyAllObjects();
		}else{
		// Without the flag, Done only returns to the previous menu and keeps the previews.
		ZUIManager.Instance.Back();
		}
	}

	public void ShouldLoadGameplay(bool shouldWe){
		shouldLoadGameplay = shouldWe;
	}
	/// <summary>
	/// Dancers are destroyed one by one; destroying the car and the bike removes their rider
	/// children with them.
	/// </summary>
	void DestroyAllObjects(){
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			Destroy(dancePlayers[i]);
		}
		Destroy(car);
		Destroy(bike);
		
	}

}
