// Stand-in for NGUI's UIToggle (checkbox): only what the game calls.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    /// <summary>Whether the toggle is checked.</summary>
    public bool value { get; set; }
}
