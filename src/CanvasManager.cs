using UnityEngine;

public class CanvasManager : MonoBehaviour
{
	/// <summary>
	/// The two opponents of each map level: row MapLevelNo - 1, one-based wrestler ids.
	/// </summary>
	public static int[,] Enemies = new int[,] {
		{ 3, 4 },
		{ 5, 6 },
		{ 7, 8 },
		{ 9, 10 },
		{ 11, 12 },
		{ 13, 14 },
		{ 15, 16 },
		{ 17, 18 },
		{ 19, 20 },
		{ 4, 6 },
		{ 8, 10 },
		{ 12, 14 },
		{ 16, 18 },
		{ 20, 3 },
		{ 5, 9 },
		{ 7, 11 },
		{ 13, 17 },
		{ 15, 19 },
		{ 6, 20 },
		{ 10, 18 }
	};
}
