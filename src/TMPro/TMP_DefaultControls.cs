/*
 * Declares the TMP_DefaultControls class in the TMPro namespace with no members.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_DefaultControls
    {
    }
}
