using UnityEngine;
using System.Collections.Generic;

public class EnemyInstantiationScript : MonoBehaviour {

	private Animator anim;
	public GameObject[] PlayersAvatar;

	public GameObject enemy;

	public List<EnemyTransform> enemiesTransforms= new List<EnemyTransform>();

	public List<GameObject> Enemies = new List<GameObject>();
	/// <summary>
	/// Names for substitutes by one-based slot; index 0 is not used.
	/// </summary>
	string[] SubPlayers_Names = new string[]{"P1","P1","P2"};

	// Use this for initialization
	void Awake () {

		// The object's name selects the role. In every role, only slot 0 stays active for main
		// enemies and only slot 0 is hidden for substitutes.
		if(GameConstants.mode == GameConstants.GameMode.TUTORIAL)
		{
			for (int i = 0; i < GameConstants.TotalPlayers; i++)
			{
				// The tutorial picks a random wrestler prefab from index 4 to 9; Random.Range with
				// int bounds excludes 10.
				InstantiateMyEnemies(enemiesTransforms[i], Random.Range(4,10),i);
			}
			// only the first player in the list
			for(int i=1;i< GameConstants.TotalPlayers; i++)
				Enemies[i].gameObject.SetActive(false);
		}
		else if(gameObject.name.Equals("PlayerEnemyIA"))
		{
			for (int i = 0; i < GameConstants.TotalPlayers; i++)
			{
                InstantiateMyEnemies(enemiesTransforms[i],GameConstants.GetSelectedEnemy(i),i);
			}

			for(int i=1;i< GameConstants.TotalPlayers; i++){
                Enemies[i].gameObject.SetActive(false);
            }
		}
		// substitute enemies
		else if(gameObject.name.Equals("SecondaryEnemy"))
		{
			for (int i = 0; i < GameConstants.TotalPlayers; i++)
			{
                InstantiateSubstituteEnemies(enemiesTransforms[i],GameConstants.GetSelectedEnemy(i),i);
			}
				Enemies[0].gameObject.SetActive(false);
		}
}
		
    // Wrestler instantiation
	void InstantiateEnemy()
	{
		// Wrestlers is indexed by ControllerScript.team2, so it must be a valid prefab index.
		enemy = GameObject.Instantiate(
                PrefabsContainer.instance.Wrestlers[ControllerScript.team2]);
		enemy.name = "mixamorig:Hips";
		enemy.transform.parent = gameObject.transform;
		enemy.transform.localScale = new Vector3(1, 1, 1);
		enemy.transform.localPosition = new Vector3(0, 0f, 0);
		enemy.transform.eulerAngles = new Vector3(0, 0, 0);
		
		// Entrance Specific Modifications
		if (gameObject.transform.parent.gameObject.tag == "EntrancePlayers")
		{
			enemy.transform.localPosition = new Vector3(0f, 0.8f, 0f);
			enemy.transform.localEulerAngles = new Vector3(0f, 0, 0f);
		}
		
		// Code responsible for Sub Participant
		if (gameObject.name.Equals("PlayerEnemyIA") && Application.loadedLevelName.Equals("Wrestling_Match") && gameObject.tag!="EntrancePlayer")
		{
            LevelManager.instance.priEnemy = enemy;
            GameConstants.priEnemy = enemy;
			
		}
		if (gameObject.name.Equals("SecondaryEnemy") && Application.loadedLevelName.Equals("Wrestling_Match"))
		{
			GameObject.FindGameObjectWithTag("SubstituteEnemy").GetComponent<SubstituteEnemyManager>().ownPlayers[0] = enemy;
			enemy.SetActive(false);
		}
	}
	
	/// <summary>
	/// enemiesTransforms needs at least GameConstants.TotalPlayers entries. LevelManager and
	/// GameConstants share this same list, not a copy.
	/// </summary>
	public void InstantiateMyEnemies(EnemyTransform tPlayer, int player,int playerNumber)
	{
		enemy = GameObject.Instantiate(
                PrefabsContainer.instance.Wrestlers[player]);
		enemy.transform.parent = gameObject.transform;
		enemy.transform.localPosition = tPlayer.position;
		enemy.transform.localEulerAngles = tPlayer.rotation;
		enemy.transform.localScale = tPlayer.scale;
		
		//We need to recursively attach the bones
		BoneScript.AttachBonesToEnemy(enemy.transform);
		
		Enemies.Add(enemy);
		if (gameObject.tag != "EntrancePlayer")
		{
            if (LevelManager.instance != null)
            {
                LevelManager.instance.Enemies = Enemies;
            }
            else {
                Debug.Log("Null Exception");
            }
			
			GameConstants.Enemies = Enemies;
		}
	}
	
	public void InstantiateSubstituteEnemies(EnemyTransform tPlayer, int player, int playerNumber)
	{
        enemy = GameObject.Instantiate(
                PrefabsContainer.instance.Wrestlers[player]);

		enemy.transform.parent = gameObject.transform;
		enemy.transform.localPosition = tPlayer.position;
		enemy.transform.localEulerAngles = tPlayer.rotation;
		enemy.transform.localScale = tPlayer.scale;

		Enemies.Add(enemy);
		if (gameObject.tag != "EntrancePlayer")
		{
            if (LevelManager.instance != null)
            {
                LevelManager.instance.Enemy_Substitutes = Enemies;
            }
            else {
                Debug.Log("Null Exception");
            }
		}
		// playerNumber indexes the accumulated list, so this method expects to be called in slot
		// order from an empty list, with at most two slots.
		Enemies[playerNumber].gameObject.name = SubPlayers_Names[playerNumber + 1];
		
	}
	
	[System.Serializable]
	public class EnemyTransform
	{
		public Vector3 position;
		public Vector3 rotation;
		public Vector3 scale;
	}
	
	public List<GameObject> HierarchyBones = new List<GameObject>();
	/// <summary>
	/// Matches by tag, not by name. Each level on the found path adds its match again, so
	/// HierarchyBones can hold duplicates.
	/// </summary>
	Transform SearchHierarchyForBone(Transform current, string name)
	{
		// Check if the current bone is the one we're looking for, if we return it
		if (current.tag == name)
         {   
			HierarchyBones.Add(current.gameObject);
			return current;
          	}
		// Search through the children bones for the bone we're looking for.
		for (int i = 0; i < current.childCount; ++i)
		{
			// The recursive step; we call SearchHierarchyForBone with the child bone that we're iterating
			Transform found = SearchHierarchyForBone (current.GetChild (i), name);
			// If we found the bone in the child hierarchy, return it.
			if (found != null)
			{
				HierarchyBones.Add(found.gameObject);
				return found;
			}                          
		}
		// Bone wasn't found, return null
		return null;
	}

}
