// Stand-in for NGUI's UISlider (progress bar): only what the game calls.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    float mValue;

    /// <summary>Fill of the bar; as in NGUI, values set are clamped to 0..1.</summary>
    public float value
    {
        get => mValue;
        set => mValue = value < 0f ? 0f : (value > 1f ? 1f : value);
    }
}
