// Stand-in for Unity's built-in components that src/ touches: Camera, audio, renderers, animation.
// They keep what the code sets; nothing draws or plays. Not Unity's code.
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed partial class Camera : Behaviour
    {
        static Camera mainCamera;
        /// <summary>
        /// Unity gives null when no enabled camera is tagged MainCamera; here reading main with
        /// none set creates a new GameObject with a Camera and keeps it.
        /// </summary>
        public static Camera main { get => Object.IsNull(mainCamera) ? mainCamera = new GameObject("Main Camera").AddComponent<Camera>() : mainCamera; set => mainCamera = value; }
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float aspect => (float)Screen.width / Screen.height;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        /// <summary>
        /// No projection: this, WorldToScreenPoint and ViewportToWorldPoint return the point
        /// unchanged, unlike Unity, which converts between screen, viewport and world space.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 ViewportToWorldPoint(Vector3 p) => p;
    }

    public partial class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
        public Material sharedMaterial { get => material; set => material = value; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// Unity's bounds enclose what the renderer draws; here it is always a 1x1x1 box at the
        /// transform's position.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.one);
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }

    public partial class MeshRenderer : Renderer { }

    public partial class Collider : Component { public bool enabled { get; set; } = true; public bool isTrigger { get; set; } }
    public partial class Collider2D : Behaviour { public bool isTrigger { get; set; } }
    public partial class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public sealed partial class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        /// <summary>
        /// Unity applies a force through the physics step, scaled by mass; here the force is added
        /// straight to velocity, and nothing moves the body.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force;
        public void AddTorque(float torque) => angularVelocity += torque;
    }

    /// <summary>Keeps the parameters the code sets; no animation plays.</summary>
    public partial class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters.Remove(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void Play(string stateName) => currentState = stateName;
        public void Play(string stateName, int layer) => currentState = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => currentState = stateName;
        public void Rebind() { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = currentState };
        string currentState = "";
    }

    public partial struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string n) => name == n;
        /// <summary>
        /// Fixed values: normalizedTime is always 1 and length 0 whatever state is set, unlike
        /// Unity.
        /// </summary>
        public float normalizedTime => 1f;
        public float length => 0f;
    }

    public partial class RuntimeAnimatorController : Object { }
    public partial class StateMachineBehaviour : ScriptableObject { }

    public partial class Animation : Behaviour
    {
        /// <summary>
        /// Play reports success but nothing plays, and isPlaying stays false.
        /// </summary>
        public bool Play() => true;
        public bool Play(string animation) => true;
        public void Stop() { }
        public bool isPlaying => false;
    }

    /// <summary>Keeps what the code sets; nothing is heard.</summary>
    public partial class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        public float time { get; set; }
        public void Play() => isPlaying = clip != null;
        public void Play(ulong delay) => Play();
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    public sealed partial class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public sealed partial class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active { get; set; }
        public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height, 0);
        public static RenderTexture GetTemporary(int width, int height, int depth) => new RenderTexture(width, height, depth);
        public static void ReleaseTemporary(RenderTexture temp) { }
        public bool Create() => true;
        public void Release() { }
    }

    public static partial class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    public partial struct WebCamDevice
    {
        public string name { get; set; }
        public bool isFrontFacing { get; set; }
    }

    /// <summary>One stand-in camera: a blank picture of the asked size that never updates.</summary>
    public sealed partial class WebCamTexture : Texture
    {
        public WebCamTexture() { width = 640; height = 480; }
        public WebCamTexture(string deviceName) : this() { this.deviceName = deviceName; }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight) : this(deviceName) { width = requestedWidth; height = requestedHeight; }
        public WebCamTexture(int requestedWidth, int requestedHeight) : this(null, requestedWidth, requestedHeight) { }
        /// <summary>
        /// Unity lists the device's real cameras; here one device named Camera is always reported,
        /// in a new array on each read.
        /// </summary>
        public static WebCamDevice[] devices => new[] { new WebCamDevice { name = "Camera" } };
        public string deviceName { get; set; }
        public bool isPlaying { get; private set; }
        public bool isReadable => true;
        public int videoRotationAngle => 0;
        public bool videoVerticallyMirrored => false;
        public bool didUpdateThisFrame => false;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public Color[] GetPixels() => new Color[width * height];
        public Color32[] GetPixels32() => new Color32[width * height];
    }

    /// <summary>Cached asset bundles: nothing is cached on disk in the stand-in.</summary>
    public static partial class Caching
    {
        public static bool ClearCache() => true;
        public static bool ClearAllCachedVersions(string assetBundleName) => true;
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, C = 99, J = 106, L = 108, O = 111, LeftControl = 306, Mouse0 = 323 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public partial struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
    }

    /// <summary>No device input: no key is down and nothing touches the screen.</summary>
    public static partial class Input
    {
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKey(KeyCode key) => false;
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static Vector3 mousePosition => Vector3.zero;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => new Touch();
        public static bool multiTouchEnabled { get; set; }
    }

    public static partial class Handheld
    {
        public static void Vibrate() { }
    }

    public static partial class GUI
    {
        public delegate void WindowFunction(int id);
        public static void Label(Rect position, string text) { }
        /// <summary>
        /// No immediate-mode drawing: Label does nothing and Button never reports a click, unlike
        /// Unity, where clicking the drawn button returns true.
        /// </summary>
        public static bool Button(Rect position, string text) => false;
        public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text) => clientRect;
    }

    public static partial class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    /// <summary>A plug-in's Java object on Android; no Java here, so calls do nothing: one that returns a Java
    /// object gives a blank one (an intent, the activity), any other value is empty.</summary>
    public partial class AndroidJavaObject : System.IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => Java<T>(methodName);
        public T Get<T>(string fieldName) => Java<T>(fieldName);
        public T GetStatic<T>(string fieldName) => Java<T>(fieldName);
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => Java<T>(methodName);
        static T Java<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default;
        public void Dispose() { }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.Android
{
    public partial struct Permission
    {
        public const string Camera = "android.permission.CAMERA";
        public const string Microphone = "android.permission.RECORD_AUDIO";
        public const string ExternalStorageRead = "android.permission.READ_EXTERNAL_STORAGE";
        public const string ExternalStorageWrite = "android.permission.WRITE_EXTERNAL_STORAGE";
        /// <summary>
        /// Every permission reports as granted and requests do nothing, unlike Unity on Android,
        /// which checks and asks the user.
        /// </summary>
        public static bool HasUserAuthorizedPermission(string permission) => true;
        public static void RequestUserPermission(string permission) { }
    }
}

namespace UnityEngine.Assertions
{
    public static partial class Assert
    {
        /// <summary>
        /// Both checks do nothing on failure, unlike Unity, which reports a failed assertion.
        /// </summary>
        public static void IsTrue(bool condition) { }
        public static void IsNotNull(object value) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public partial class LocalUser : UnityEngine.SocialPlatforms.ILocalUser { }
}

namespace UnityEngine.UIElements
{
    public partial class VisualElement { }
    public partial class ScrollView : VisualElement { }
}

