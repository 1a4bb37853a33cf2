using UnityEngine;

/// <summary>
/// The value a counting coin label ends on; the knockout result dialog sets it.
/// </summary>
public class NGUICountingLabelScript : MonoBehaviour
{
	public int endingValue;
}
