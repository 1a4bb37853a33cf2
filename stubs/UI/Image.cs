// Stand-in for Unity UI's Image component (UnityEngine.UI): only what the game calls.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;

        /// <summary>Share of the image drawn, 1 by default; values set are clamped to 0..1.</summary>
        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = value < 0f ? 0f : (value > 1f ? 1f : value);
        }
    }
}
