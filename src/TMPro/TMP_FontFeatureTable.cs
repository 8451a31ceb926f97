using System;
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Container which represents the various features supported in a given font asset.
    /// </summary>
    [Serializable]
    public class TMP_FontFeatureTable
    {
        /// <summary>
        /// List which holds the Glyph Positioning Adjustment (GPOS) collection.
        /// </summary>
        [SerializeField]
        internal List<TMP_GlyphPairAdjustmentRecord> m_GlyphPairAdjustmentRecords;
    }
}
