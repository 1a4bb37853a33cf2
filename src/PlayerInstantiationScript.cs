/*
 * Awake spawns one fighter per team member under this object from Wrestlers at the selected id
 * minus one, 2 units apart along local x, and gives each Animator the "EntranceController" from
 * Resources; Players and anim share index order, and an anim slot stays null where a fighter has
 * no Animator.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the selected team under this object for the entrance, with the entrance animator.
/// </summary>
public class PlayerInstantiationScript : MonoBehaviour
{
	public List<GameObject> Players = new List<GameObject>();
	public Animator[] anim;

	void Awake()
	{
		anim = new Animator[GameConstants.TotalPlayers];
		for (int i = 0; i < GameConstants.TotalPlayers; i++)
		{
			GameObject player = Instantiate(PrefabsContainer.instance.Wrestlers[GameConstants.GetSelectedPlayer(i) - 1]);
			player.transform.parent = transform;
			player.transform.localPosition = new Vector3(2 * i, 0, 0);
			player.transform.localEulerAngles = Vector3.zero;
			player.transform.localScale = Vector3.one;

			anim[i] = player.GetComponent<Animator>();
			if (anim[i] != null)
			{
				anim[i].runtimeAnimatorController = Resources.Load("EntranceController") as RuntimeAnimatorController;
			}
			Players.Add(player);
		}
	}
}
