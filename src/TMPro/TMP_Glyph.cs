/*
 * Declares TMP_Glyph as a serializable legacy text element that adds no members.
 */
using System;

namespace TMPro
{
    [Serializable]
    public class TMP_Glyph : TMP_TextElement_Legacy
    {
    }
}
