/*
 * Declares an empty internal class with no members or behaviour.
 */
using UnityEngine;

internal class open_bell_animation
{
}
