// Stand-in for Unity UI's Button component (UnityEngine.UI): only what the game calls.
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        Image m_Image;

        /// <summary>
        /// The image the button draws with: the one assigned, else the Image on the button's own
        /// GameObject (null if there is none).
        /// </summary>
        public Image image
        {
            get => m_Image != null ? m_Image : GetComponent<Image>();
            set => m_Image = value;
        }

        public bool interactable { get; set; } = true;
    }
}
