using UnityEngine;

/// <summary>
/// Holds the substitute fighters waiting outside the ring.
/// </summary>
public class SubstituteEnemyManager : MonoBehaviour
{
	public GameObject[] ownPlayers = new GameObject[GameConstants.TotalPlayers];
}
