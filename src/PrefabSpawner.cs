/*
 * Clones a prototype through Copy and keeps the latest clone in m_Copy.
 */
using UnityEngine;

public class PrefabSpawner : MonoBehaviour
{
    public iCopyable m_Copy;

    public DummyPrefab SpawnEnemy(DummyPrefab prototype)
    {
        m_Copy = prototype.Copy();
        return (DummyPrefab)m_Copy;
    }

}
