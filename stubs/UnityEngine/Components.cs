// Stand-in for Unity's built-in components that src/ touches: Camera, audio, renderers, animation.
// They keep what the code sets; nothing draws or plays. Not Unity's code.
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        static Camera mainCamera;
        public static Camera main { get => Object.IsNull(mainCamera) ? mainCamera = new GameObject("Main Camera").AddComponent<Camera>() : mainCamera; set => mainCamera = value; }
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float aspect => (float)Screen.width / Screen.height;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 ViewportToWorldPoint(Vector3 p) => p;
    }
}

namespace UnityEngine.Rendering { }
