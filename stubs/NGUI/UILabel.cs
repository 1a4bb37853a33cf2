// Stand-in for NGUI's UILabel widget: only what the game calls.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    string mText = string.Empty;

    public string text
    {
        get => mText;
        set => mText = value ?? string.Empty;
    }
}
