/*
 * Serializable records for GPOS pair adjustment. A pair record holds two glyph adjustment records
 * and a set of lookup flags. Each adjustment record pairs a glyph index with a value record of
 * placement and advance offsets. The constructors copy their arguments into private serialized
 * fields, while the legacy value record exposes public fields and a copy constructor.
 */
using System;
using UnityEngine;

namespace TMPro
{
    [Serializable]
    public class TMP_GlyphPairAdjustmentRecord
    {
        /// <summary>
        /// Stores the records for the first and second glyph of the pair; m_FeatureLookupFlags is
        /// not set here and keeps its default value.
        /// </summary>
        public TMP_GlyphPairAdjustmentRecord(TMP_GlyphAdjustmentRecord firstAdjustmentRecord, TMP_GlyphAdjustmentRecord secondAdjustmentRecord)
        {
            m_FirstAdjustmentRecord = firstAdjustmentRecord;
            m_SecondAdjustmentRecord = secondAdjustmentRecord;
        }

        [SerializeField]
        TMP_GlyphAdjustmentRecord m_FirstAdjustmentRecord;
        [SerializeField]
        TMP_GlyphAdjustmentRecord m_SecondAdjustmentRecord;
        /// <summary>
        /// The constructor never assigns these flags, so they hold whatever value serialization or
        /// the default gives them.
        /// </summary>
        [SerializeField]
        FontFeatureLookupFlags m_FeatureLookupFlags;
    }


    [Serializable]
    public struct TMP_GlyphAdjustmentRecord
    {
        /// <summary>
        /// Binds a glyph index to the offsets that apply to that glyph within a pair.
        /// </summary>
        public TMP_GlyphAdjustmentRecord(uint glyphIndex, TMP_GlyphValueRecord glyphValueRecord)
        {
            m_GlyphIndex = glyphIndex;
            m_GlyphValueRecord = glyphValueRecord;
        }

        [SerializeField]
        private uint m_GlyphIndex;
        [SerializeField]
        private TMP_GlyphValueRecord m_GlyphValueRecord;
    }


    /// <summary>
    /// Value Record used for GPOS(Glyph Positioning) Pair Adjustment.
    /// </summary>
    [Serializable]
    public struct TMP_GlyphValueRecord
    {
        /// <param name="xPlacement">X offset / placement</param>
        /// <param name="yPlacement">Y offset / placement</param>
        /// <param name="xAdvance">Adjusted X advance</param>
        /// <param name="yAdvance">Adjusted Y advance</param>
        public TMP_GlyphValueRecord(float xPlacement, float yPlacement, float xAdvance, float yAdvance)
        {
            this.m_XPlacement = xPlacement;
            this.m_YPlacement = yPlacement;
            this.m_XAdvance = xAdvance;
            this.m_YAdvance = yAdvance;
        }

        [SerializeField]
        private float m_XPlacement;
        [SerializeField]
        private float m_YPlacement;
        [SerializeField]
        private float m_XAdvance;
        [SerializeField]
        private float m_YAdvance;
    }


    /// <summary>
    /// Legacy offsets with public fields; KerningPair keeps one of these for each of its two
    /// glyphs.
    /// </summary>
    [Serializable]
    public struct GlyphValueRecord_Legacy
    {
        public float xPlacement;
        public float yPlacement;
        public float xAdvance;
        public float yAdvance;


        /// <summary>
        /// Copies each of the four offsets from the given record, which gives the same result as
        /// assigning the struct.
        /// </summary>
        internal GlyphValueRecord_Legacy(GlyphValueRecord_Legacy valueRecord)
        {
            xPlacement = valueRecord.xPlacement;
            yPlacement = valueRecord.yPlacement;
            xAdvance = valueRecord.xAdvance;
            yAdvance = valueRecord.yAdvance;
        }
    }
}
