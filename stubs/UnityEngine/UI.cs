// Stand-in for the Unity engine's UI: components that keep what the scripts set, for the host to
// read. A button's click is the host calling the handler the button is wired to.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class InputField : MonoBehaviour
    {
        public enum ContentType { Standard, Name, IntegerNumber }

        public string text = string.Empty;
        public ContentType contentType;
        public int characterLimit;
    }
}
