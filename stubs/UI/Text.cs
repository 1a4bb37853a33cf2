// Stand-in for Unity UI's Text component (UnityEngine.UI): only what the game calls.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        string m_Text = string.Empty;

        public string text
        {
            get => m_Text;
            set => m_Text = value ?? string.Empty;
        }

        public Color color { get; set; } = Color.white;
    }
}
