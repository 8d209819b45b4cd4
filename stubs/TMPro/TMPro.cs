// Stand-in for TextMesh Pro (TMPro): text components that keep their text; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; }

        /// <summary>The only SetText overload: BrickCube calls SetText(null), which a second overload taking a reference type would make ambiguous.</summary>
        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshPro : TMP_Text { }
}
