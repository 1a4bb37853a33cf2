// Stand-in for Unity UI's Scrollbar component (UnityEngine.UI): only what the game calls.
namespace UnityEngine.UI
{
    public class Scrollbar : MonoBehaviour
    {
        float m_Value;

        /// <summary>The handle position, clamped to 0..1 as in Unity.</summary>
        public float value
        {
            get => m_Value;
            set => m_Value = value < 0f ? 0f : (value > 1f ? 1f : value);
        }
    }
}
