using UnityEngine;

public class FeatureImage : MonoBehaviour
{
	/// <summary>
	/// True when the game was already paused before the quit dialog opened.
	/// </summary>
	public static bool alreadytimescale;
}
