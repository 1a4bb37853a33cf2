using UnityEngine;

/// <summary>
/// One owned combo as saved in a combo slot: how many, its short name and its number.
/// </summary>
[System.Serializable]
public class ComboData
{
	public int counts;
	public string name;
	public int comboNumber;
}
