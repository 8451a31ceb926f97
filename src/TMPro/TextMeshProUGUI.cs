/*
 * Extends TMP_Text for UI with serialized fields for UI sub-mesh objects, a base material, a mask
 * offset and a font-change flag, and adds no methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
        #region Unused Serialized Variables
        [SerializeField]
        private bool m_hasFontAssetChanged;
        [SerializeField]
        protected TMP_SubMeshUI[] m_subTextObjects;
        [SerializeField]
        private Material m_baseMaterial;

        [SerializeField]
        private Vector4 m_maskOffset;
        #endregion
    }
}
