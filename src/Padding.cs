/*
 * Serializable holder for four float offsets, one for each side.
 */
using System;

[Serializable]
public class Padding
{
    public float left;
    public float right;
    public float bottom;
    public float top;
}
