using UnityEngine;

public class PickupItemsContainer : MonoBehaviour
{
	public static PickupItemsContainer instance;

	/// <summary>
	/// True when the ring has a chair to pick up.
	/// </summary>
	public bool isChairAllowed;

	void Awake()
	{
		instance = this;
	}
}
