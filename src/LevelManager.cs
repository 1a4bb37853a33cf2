using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the match's fighters and the camera state read by the match and entrance cameras.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public enum GameCameraState
	{
		PLAYING,
		OWN_FOCUS,
		ENEMY_FOCUS,
		FAR_FOCUS,
		NEAR_FOCUS,
		Movement_Focus,
		Chair_Focus,
		ROUND_BREAK,
		OWN_DEATH,
		ENEMY_DEATH
	}

	public static GameCameraState cameraState = GameCameraState.PLAYING;
	public static LevelManager instance;

	public GameObject player;
	public GameObject enemy;
	public GameObject priEnemy;
	public List<GameObject> Enemies = new List<GameObject>();
	public List<GameObject> Enemy_Substitutes = new List<GameObject>();

	public bool shouldPlayPinAnimation;
	public bool stopReferee;

	void Awake()
	{
		instance = this;
	}
}
