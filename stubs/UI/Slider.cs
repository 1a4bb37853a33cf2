// Stand-in for Unity UI's Slider component (UnityEngine.UI): only what the game calls.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float m_Value;

        /// <summary>The slider's value; like a default Unity slider (range 0..1) it is clamped to 0..1.</summary>
        public float value
        {
            get => m_Value;
            set => m_Value = value < 0f ? 0f : (value > 1f ? 1f : value);
        }
    }
}
