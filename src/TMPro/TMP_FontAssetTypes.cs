using System;
using System.Collections.Generic;
using UnityEngine;


namespace TMPro
{
    /// <summary>
    /// One kerning pair: two glyph ids, each with its own value record.
    /// </summary>
    [Serializable]
    public class KerningPair
    {
        /// <summary>
        /// Public and kept apart from the per-glyph value records.
        /// </summary>
        public float xOffset;

        [SerializeField]
        private uint m_FirstGlyph;
        [SerializeField]
        private GlyphValueRecord_Legacy m_FirstGlyphAdjustments;

        [SerializeField]
        private uint m_SecondGlyph;
        [SerializeField]
        private GlyphValueRecord_Legacy m_SecondGlyphAdjustments;

        [SerializeField]
        private bool m_IgnoreSpacingAdjustments;
    }


    [Serializable]
    public class KerningTable
    {
        public List<KerningPair> kerningPairs;
    }


    /// <summary>
    /// Legacy font metrics held as plain fields, with no computation.
    /// </summary>
    [Serializable]
    public class FaceInfo_Legacy
    {
        public string Name;

        public float PointSize;     // Point Size
        public float Scale;         // Scale factor
        public int CharacterCount;  // Number of characters in the typeface

        public float LineHeight;    // Local line height
        public float Baseline;      // Offset to the baseline.
        public float Ascender;
        public float CapHeight;
        public float Descender;
        public float CenterLine;

        public float SuperscriptOffset; // y position of the superscript relative to the baseline.
        public float SubscriptOffset;   // y Position of the subscript relative to the baseline.
        public float SubSize;           // Sub / Superscript size multiplier.

        public float Underline;             // Y position of the underline
        public float UnderlineThickness;    // Recommended thickness of the underline

        public float strikethrough;     // Y position of the strikethrough based on the height of the x character.
        public float strikethroughThickness; // Thickness of the strikethrough

        public float TabWidth;      // Width of TAB in pixels

        // Padding is the space that was added (at the edges of letters) to
        // accommodate for shader effects such as Outline and Glow.
        public float Padding;

        public float AtlasWidth;    // Width of the font atlas texture
        public float AtlasHeight;   // Height of the font atlas texture
    }
}
