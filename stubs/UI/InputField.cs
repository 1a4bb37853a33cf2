// Stand-in for Unity UI's InputField component (UnityEngine.UI): only what the game calls.
namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        string m_Text = string.Empty;

        public string text
        {
            get => m_Text;
            set => m_Text = value ?? string.Empty;
        }
    }
}
