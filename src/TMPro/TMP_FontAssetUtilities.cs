/*
 * Declares the TMP_FontAssetUtilities class in the TMPro namespace with no members.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace TMPro
{
    public class TMP_FontAssetUtilities
    {
    }
}
