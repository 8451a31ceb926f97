/*
 * A serializable asset that holds a hash code, a material and that material's hash code.
 */
using System;
using UnityEngine;


namespace TMPro
{
    [Serializable]
    public class TMP_Asset : ScriptableObject
    {
        public int hashCode;

        public Material material;

        public int materialHashCode;
    }
}
