// Stand-in for Unity UI's InputField component (UnityEngine.UI): only what the game calls.
namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        string m_Text = string.Empty;

        // The Text that shows the field's text; the scene sets it.
        public Text textComponent;

        public string text
        {
            get => m_Text;
            set
            {
                m_Text = value ?? string.Empty;
                if (textComponent != null) textComponent.text = m_Text;
            }
        }
    }
}
