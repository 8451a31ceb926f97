/*
 * Extends TMP_Text with serialized fields for a renderer, sub-mesh objects, a masking type and a
 * font-change flag, and adds no methods.
 */
using UnityEngine;


namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {        
        #region Unused Serialized Variables
        [SerializeField]
        private bool m_hasFontAssetChanged = false;
        [SerializeField]
        private Renderer m_renderer;
        [SerializeField]
        protected TMP_SubMesh[] m_subTextObjects;
        [SerializeField]
        private MaskingTypes m_maskType;
        #endregion
    }
}
