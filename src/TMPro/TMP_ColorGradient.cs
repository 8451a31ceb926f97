/*
 * A serializable asset storing a color mode and four corner colors: top left, top right, bottom
 * left and bottom right.
 */
using System;
using UnityEngine;


namespace TMPro
{
    [Serializable]
    public class TMP_ColorGradient : ScriptableObject
    {
        public ColorMode colorMode;

        public Color topLeft;
        public Color topRight;
        public Color bottomLeft;
        public Color bottomRight;
    }
}
