/*
 * Declares TMP_Character as a serializable text element that adds no members of its own.
 */
using System;

namespace TMPro
{
    [Serializable]
    public class TMP_Character : TMP_TextElement
    {
    }
}
