using UnityEngine;

namespace casino_roulette
{
    public class CameraFollow : MonoBehaviour
    {
        public Camera camera;
        // Start is called before the first frame update
        void Start()
        {
            // Replaces any camera assigned in the inspector with this object's own Camera.
            camera = GetComponent<Camera>();

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
