using UnityEngine;

public class ChairController : MonoBehaviour
{
	public static ChairController _instance;

	/// <summary>
	/// True while the camera should follow the chair.
	/// </summary>
	public bool focusWeapon;

	void Awake()
	{
		_instance = this;
	}
}
