// Stand-in for TextMesh Pro (TMPro): text components that keep their text; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; }

        /// <summary>The only SetText overload, so that SetText(null) binds (see GAPS §1.2 item 12).</summary>
        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshPro : TMP_Text { }
}
