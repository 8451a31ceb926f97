using UnityEngine;

namespace fruit_dagger
{
    public class Lockable : MonoBehaviour
    {
        public string ObjectNameInLockedList;
        // Start is called before the first frame update
        void Start()
        {
            // Only the key's presence in PlayerPrefs counts. Objects whose key was never stored
            // are destroyed on their first frame.
            if (!PlayerPrefs.HasKey(ObjectNameInLockedList))
            {
                Destroy(gameObject);
                Debug.Log("Locked Fruit Destroyed");
            }            
        }
    }
}
