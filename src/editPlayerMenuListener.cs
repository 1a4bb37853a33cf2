using UnityEngine;

public class editPlayerMenuListener : MonoBehaviour
{
	public enum customPlayerMenuState
	{
		NONE,
		BEARD_MENU,
		HAIR_MENU,
		MOUSTACHE_MENU
	}

	/// <summary>
	/// The customization sub-menu open; NONE leaves the environment camera at rest.
	/// </summary>
	public static customPlayerMenuState customMenuState = customPlayerMenuState.NONE;
}
