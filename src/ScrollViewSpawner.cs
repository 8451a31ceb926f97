using UnityEngine;

public class ScrollViewSpawner : MonoBehaviour
{
    public GameObject prefabToSpawn;
    public Transform Container;
    public virtual GameObject SpawnElement()
    {
        // Instantiate a new element from the prefab and parent it under the scroll view content
       return Instantiate(prefabToSpawn, Container);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays fixed while this loops by
    /// index.
    /// </summary>
    public void ClearContainer()
    {
        for (int i = 0; i < Container.childCount; i++)
        {
            Destroy(Container.GetChild(i).gameObject);
        }
    }
}
