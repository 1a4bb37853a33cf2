using UnityEngine;

/// <summary>
/// The match's action buttons and substitution flags.
/// </summary>
public class ActionSwipeListener : MonoBehaviour
{
	public static ActionSwipeListener instance;

	public GameObject ActionButtons;

	public bool isSubstitutionTriggered;
	public bool playingCombo;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Lets every substitute be called; the substitute buttons live on the HUD.
	/// </summary>
	public void EnableAllSubs()
	{
		isSubstitutionTriggered = false;
	}
}
