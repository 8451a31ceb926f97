using UnityEngine;
namespace tp
{
    public class ImageRotaion : MonoBehaviour
    {

    public float speed = 30f;
    private Vector3 rotationEuler;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The angle accumulates in a field rather than reading back transform.rotation, so spin
        // stays steady; at 30 it turns 30 degrees per second around Z.
        rotationEuler += Vector3.forward * speed * Time.deltaTime;
            transform.rotation = Quaternion.Euler(rotationEuler);
    }
}
}
