using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One owned combo in the combo selection inventory.
/// </summary>
public class InventoryItem : MonoBehaviour
{
	public new Text name;
	public Text counts;
	public int comboNumber;
}
