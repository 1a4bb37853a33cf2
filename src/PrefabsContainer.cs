using UnityEngine;

/// <summary>
/// Scene object holding the menu prefabs, the wrestler prefabs (index = wrestler id - 1) and their
/// avatars.
/// </summary>
public class PrefabsContainer : MonoBehaviour
{
	public static PrefabsContainer instance;

	[Header("Menus")]
	public GameObject SettingsMenu;
	public GameObject PlayerProfileMenu;
	public GameObject MainMenuPrefab;
	public GameObject VersusMenuPrefab;
	public GameObject InsufficientAmountDialogue;
	public GameObject ComboSelectionMenu;
	public GameObject mapMenu;
	public GameObject clashModeMenu;

	[Header("Menu parts")]
	public GameObject ParentBoxerPrefab;
	public GameObject InventoryComboItem;
	public GameObject EntranceCar;
	public GameObject EntranceBike;

	[Header("Wrestlers")]
	public GameObject[] Wrestlers;
	public Sprite[] playerAvatars;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Builds the own team under parent: child 0 "Opponents", the container the versus screen
	/// fills with opponents, and child 1 "OwnPlayers", tagged MenuPlayer, with one fighter per
	/// team member spaced 2 apart.
	/// </summary>
	public void instantiateMenuPlayers(GameObject parent)
	{
		if (parent.transform.childCount == 0)
		{
			GameObject opponents = new GameObject("Opponents");
			PlaceUnder(opponents.transform, parent.transform);
		}

		GameObject ownPlayers = new GameObject("OwnPlayers");
		ownPlayers.tag = "MenuPlayer";
		PlaceUnder(ownPlayers.transform, parent.transform);

		RuntimeAnimatorController menuController = Resources.Load("MenuAnimationController") as RuntimeAnimatorController;
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			GameObject player = Instantiate(Wrestlers[GameConstants.GetSelectedPlayer(i) - 1]);
			PlaceUnder(player.transform, ownPlayers.transform);
			player.transform.localPosition = new Vector3(2 * i, 0, 0);

			Animator anim = player.GetComponent<Animator>();
			if (anim != null && menuController != null)
			{
				anim.runtimeAnimatorController = menuController;
			}
		}
	}

	void PlaceUnder(Transform child, Transform parent)
	{
		child.parent = parent;
		child.localPosition = Vector3.zero;
		child.localEulerAngles = Vector3.zero;
		child.localScale = Vector3.one;
	}
}
