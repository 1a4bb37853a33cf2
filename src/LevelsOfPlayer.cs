/*
 * Rebuilds the level map for the selected player: it clears all progress, then completes levels 1
 * through that player's count with each level's stored stars.
 */
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;

public class LevelsOfPlayer : MonoBehaviour {

    int levelsCompleted_By_ThisPlayer;

    //pentru singleton
    public static LevelsOfPlayer _instance;

	// Use this for initialization

    private void Awake()
    {
        // The first instance to wake keeps _instance; later ones leave it unchanged.
        if (_instance == null)
            _instance = this;
    }

    public void SetProgressOfThisPlayer()
    {
        levelsCompleted_By_ThisPlayer = GameConstants.GetLevels_ForSelectedPlayer();
        LevelsMap.ClearAllProgress();
        for(int i=1; i<=levelsCompleted_By_ThisPlayer; i++)
        {
            LevelsMap.CompleteLevel(i, GameConstants.GetStarsOfLevel_ForSelectedPlayer(i));
        }
    }

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
