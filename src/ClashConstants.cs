using UnityEngine;

public static class ClashConstants
{
	/// <summary>
	/// The clash mode match being played, from 1.
	/// </summary>
	public static int matchNumber = 1;
}
