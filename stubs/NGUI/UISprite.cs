// Stand-in for NGUI's UISprite widget: only what the game calls.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    /// <summary>Name of the atlas sprite shown.</summary>
    public string spriteName { get; set; }
}
