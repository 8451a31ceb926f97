using UnityEngine;

/// <summary>
/// Something that makes a copy of itself.
/// </summary>
public interface iCopyable
{
    iCopyable Copy();
}

/// <summary>
/// A prototype object: Copy instantiates this object again.
/// </summary>
public class DummyPrefab : MonoBehaviour, iCopyable
{
    public iCopyable Copy()
    {
        return Instantiate(this);
    }
}
