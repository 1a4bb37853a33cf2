using UnityEngine;

/// <summary>
/// Remembers which menu is open (state) and from where the current one was opened (subState).
/// </summary>
public class MenuManager : MonoBehaviour
{
	public enum MenuState
	{
		MAIN_MENU,
		MAIN,
		VERSUS_MENU,
		MAP_MENU,
		COMBO_SELECTION,
		SUDDEN_DEATH_MENU
	}

	public enum SubMenuState
	{
		NONE,
		MAIN_MENU,
		VERSUS,
		GAME,
		STRENGTH_MENU
	}

	public static MenuState state = MenuState.MAIN_MENU;
	public static SubMenuState subState = SubMenuState.NONE;
}
