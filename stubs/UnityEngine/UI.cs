// Stand-in for the Unity engine: UnityEngine.UI components that keep their values; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// InputField: In Unity, SetNativeSize resizes the image to its sprite's size. In this stub it
    /// does nothing.
    /// </summary>
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Material material { get; set; }
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = string.Empty;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public virtual void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        // Kept out of the copied fields (Instantiate) by being made on first use per instance.
        [System.NonSerialized] private ButtonClickedEvent m_onClick;
        public ButtonClickedEvent onClick
        {
            get { return m_onClick ?? (m_onClick = new ButtonClickedEvent()); }
            set { m_onClick = value; }
        }
    }

    public class InputField : Selectable
    {
        private string m_text = string.Empty;

        public int characterLimit { get; set; }

        // The child object "Text" shows what was typed, as in the default input field.
        public Text textComponent
        {
            get
            {
                Transform child = transform.Find("Text");
                return child == null ? null : child.GetComponent<Text>();
            }
        }

        public string text
        {
            get { return m_text; }
            set
            {
                m_text = value ?? string.Empty;
                if (characterLimit > 0 && m_text.Length > characterLimit)
                {
                    m_text = m_text.Substring(0, characterLimit);
                }
                Text shown = textComponent;
                if (shown != null)
                {
                    shown.text = m_text;
                }
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 spacing { get; set; }
    }
}
