/*
 * A UI behaviour that stores a serialized pivot, an anchor setting, a rectangle and margins; no
 * methods here act on them.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace TMPro
{
    public class TextContainer : UIBehaviour
    {
        [SerializeField]
        private Vector2 m_pivot;

        [SerializeField]
        private TextContainerAnchors m_anchorPosition;

        [SerializeField]
        private Rect m_rect;

        [SerializeField]
        private Vector4 m_margins;
    }
}
