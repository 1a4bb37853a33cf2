using UnityEngine;

public class AiWeaponController : MonoBehaviour
{
	public static AiWeaponController _instance;

	/// <summary>
	/// True while the camera should follow the enemy's weapon.
	/// </summary>
	public bool focusWeapon;

	void Awake()
	{
		_instance = this;
	}
}
