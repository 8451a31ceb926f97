// Stand-in for the TextMesh Pro base types that the shells in src/TMPro derive from. Text keeps what
// the code sets; nothing draws. Not the package's code.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum MaskingTypes { MaskOff = 0, MaskHard = 1, MaskSoft = 2 }
    public enum ColorMode { Single, HorizontalGradient, VerticalGradient, FourCornersGradient }
    public enum TextContainerAnchors { TopLeft = 0, Top = 1, TopRight = 2, Left = 3, Middle = 4, Right = 5, BottomLeft = 6, Bottom = 7, BottomRight = 8, Custom = 9 }
    public enum FontFeatureLookupFlags { None = 0x0, IgnoreLigatures = 0x004, IgnoreSpacingAdjustments = 0x100 }

    public abstract partial class TMP_Text : MaskableGraphic
    {
        string value = "";
        public virtual string text { get => value; set => this.value = value ?? ""; }
        public float fontSize { get; set; } = 36f;
        public void SetText(string sourceText) => text = sourceText;
    }

    public partial class TMP_TextElement { }
    public partial class TMP_TextElement_Legacy { }
    public partial class TMP_SubMesh : MonoBehaviour { }
    public partial class TMP_SubMeshUI : MaskableGraphic { }
}
