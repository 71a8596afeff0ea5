// Stand-in for TextMesh Pro: text components that hold their text.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { Center, Left, Right }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public float fontSize = 36;
        public float characterSpacing;
        public TextAlignmentOptions alignment;
        public void SetText(string value) => text = value;
        /// <summary>
        /// Fills only a bare {0}; TextMesh Pro also reads decimal places, as in {0:2}.
        /// </summary>
        public void SetText(string format, float arg0) => text = format.Replace("{0}", arg0.ToString());
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }
}
