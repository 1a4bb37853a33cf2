using UnityEngine;

public class CameraAdjustments : MonoBehaviour
{
	/// <summary>
	/// Set when combo selection returns to the main menu, so the menu camera moves back.
	/// </summary>
	public static bool moveCameraFromComboSelectionToMain;
}
