using UnityEngine;

namespace fruit_dagger
{
public class TempTester : MonoBehaviour
{
    public GameObject TestPrefab;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each Left Control press spawns one TestPrefab at this object's position and rotation.
        if(Input.GetKeyDown(KeyCode.LeftControl))
        {
            GameObject.Instantiate(TestPrefab, this.transform.position, this.transform.rotation);
        }
    }


}
}
