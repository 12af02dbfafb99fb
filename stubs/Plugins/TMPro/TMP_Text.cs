// Stand-in for TextMesh Pro (TMPro): a text component that holds its text, like UI Text; nothing
// is laid out or drawn. The game's files import TMPro; the Localize stand-in writes into it.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        string value = "";
        public virtual string text { get => value; set => this.value = value ?? ""; }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
