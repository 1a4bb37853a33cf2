/*
 * Spawns the enemy-side wrestlers for the entrance in Awake, one per player slot, with
 * GameConstants.GetSelectedEnemy(i) choosing each prefab. Only the copy whose parent is named
 * after the current entrance mode spawns anything; the others return early. Each wrestler gets the
 * EntranceController animator, is attached to that mode's carrier and is placed from
 * enemiesTransforms[i]. EntranceMover later drives them through the Enemies list.
 */
using System.Collections.Generic;
using UnityEngine;

public class EntranceEnemyInstantiate : MonoBehaviour {

	[System.Serializable]
	public class EnemyTransform{
		public Vector3 position;
		public Vector3 rotation;
		public Vector3 scale;
	}
	/// <summary>
	/// Needs at least GameConstants.TotalPlayers entries, indexed by slot.
	/// </summary>
	public List<EnemyTransform> enemiesTransforms = new List<EnemyTransform>();

	Animator [] enemyAnimators;
	Animator anim;

	public GameObject [] PlayersAvatar;
	GameObject enemy;

	public List<GameObject> Enemies = new List<GameObject>();
	public static EntranceEnemyInstantiate instance;

	public GameObject Car;
	public GameObject Bike;
	public GameObject Skateboard;
	void Awake () {
		if(instance == null){

			instance = this;
		}

		// Compares the parent's name with the enum value's name, so a parent named Car matches
		// EntranceModes.Car.
		if(transform.parent.name!=GameConstants.entranceMode.ToString()){
			return;
		}

		enemyAnimators = new Animator[GameConstants.TotalPlayers];
		
		 for (int i = 0; i < GameConstants.TotalPlayers; i++)
        {
            enemy = Instantiate(PrefabsContainer.instance.Wrestlers[GameConstants.GetSelectedEnemy(i)]);
            enemyAnimators[i] = enemy.GetComponent<Animator>();
            enemyAnimators[i].runtimeAnimatorController = Resources.Load("EntranceController") as RuntimeAnimatorController;
			Enemies.Add(enemy);
			enemy.name = "mixamorig:Hips";
			GameObject actualCarrier;
			// Dance and any mode not listed keep the wrestler under this object.
			switch (GameConstants.entranceMode){
				case (GameConstants.EntranceModes.Dance):
					actualCarrier = this.gameObject;
				break;
				case (GameConstants.EntranceModes.Bike):
					actualCarrier = Bike;
				break;
				case (GameConstants.EntranceModes.Car):
					actualCarrier = Car;
				break;
				case (GameConstants.EntranceModes.Skateboard):
					actualCarrier = Skateboard;
				break;
				default:
					actualCarrier = this.gameObject;
				break;
			}

            enemy.transform.parent = actualCarrier.transform;
			// The local transform is applied after parenting, so the values are relative to the
			// carrier.
			enemy.transform.localPosition = enemiesTransforms[i].position;
			enemy.transform.localEulerAngles = enemiesTransforms[i].rotation;
			enemy.transform.localScale = enemiesTransforms[i].scale;

       }
		
	}
}
