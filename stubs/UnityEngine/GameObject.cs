// Stand-in for UnityEngine.GameObject and Component: a hierarchy of objects carrying components,
// with Unity's activation rules. Not Unity's code; written from how src/ uses it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool dontDestroyOnLoad;
        /// <summary>Not in the scene: a prefab or bundle asset. Its components get no messages.</summary>
        internal bool isAsset;
        /// <summary>Made for scene content the code expects: Find and GetComponent fill in what is missing.</summary>
        internal bool isPlaceholder;
        string goName;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            goName = name;
            var rt = new RectTransform();
            Attach(rt);
            Player.Register(this);
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            goName = name;
            isAsset = asset;
            Attach(new RectTransform());
            if (!asset) Player.Register(this);
        }

        public override string name { get => goName; set => goName = value; }
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => !destroyed && !isAsset && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }
        public bool isStatic { get; set; }
        /// <summary>
        /// Always the active scene in this stub, unlike Unity, where each object reports the scene
        /// it belongs to.
        /// </summary>
        public Scene scene => SceneManager.GetActiveScene();

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was != now) Lifecycle.HierarchyActiveChanged(this, now);
        }

        void Attach(Component c)
        {
            c.gameObjectRef = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Scenery.FillSerializedFields(c, 0);
            Lifecycle.Added(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            var c = components.FirstOrDefault(x => !x.destroyed && type.IsInstanceOfType(x));
            // On a placeholder object a missing concrete component type is created and returned
            // here; Unity's GetComponent never adds a component and gives null.
            if (c == null && isPlaceholder && !type.IsInterface && !type.IsAbstract && typeof(Component).IsAssignableFrom(type))
                c = AddComponent(type);
            return c;
        }

        public Component GetComponent(string type) => components.FirstOrDefault(x => !x.destroyed && x.GetType().Name == type);
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() => components.Where(x => !x.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var own = components.Where(x => !x.destroyed).OfType<T>().FirstOrDefault();
            if (own != null && (includeInactive || activeInHierarchy)) return own;
            foreach (Transform child in transform)
            {
                if (!includeInactive && !child.gameObject.activeInHierarchy) continue;
                var found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            // Placeholders fall back to GetComponent, which may create the component on this
            // object; Unity would give null here.
            return isPlaceholder ? GetComponent<T>() : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.isAsset) return;
            list.AddRange(go.components.Where(x => !x.destroyed).OfType<T>());
            foreach (Transform child in go.transform) Collect(child.gameObject, list, includeInactive);
        }

        /// <summary>
        /// Searches inactive objects as well, unlike Unity, whose GetComponentInParent skips
        /// inactive ones by default.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.components.Where(x => !x.destroyed).OfType<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>
        /// includeInactive is ignored and inactive parents are always searched, unlike Unity when
        /// it is false.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (var t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.components.Where(x => !x.destroyed).OfType<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);
        public void SendMessage(string methodName, object value) { foreach (var c in components.OfType<MonoBehaviour>().ToList()) Lifecycle.CallByName(c, methodName, value); }

        public static GameObject Find(string name)
        {
            // The leading slash is dropped and a path may match as a suffix, so "/a/b" can find an
            // "a" that is not a root; in Unity a leading slash anchors the path at the root.
            string n = name.TrimStart('/');
            foreach (var go in Player.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                string path = n.Contains('/') ? PathOf(go) : null;
                if (path == null ? go.name == n : path == n || path.EndsWith("/" + n)) return go;
            }
            return null;
        }

        static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Player.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Player.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        /// <summary>
        /// Only a named empty object with its transform; Unity also adds a mesh filter, a renderer
        /// and a collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) => new GameObject(type.ToString());
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public partial class Component : Object
    {
        internal GameObject gameObjectRef;
        public GameObject gameObject => gameObjectRef;
        public Transform transform => gameObjectRef?.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
    }

    public partial class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (gameObject != null && gameObject.activeInHierarchy) Lifecycle.EnabledChanged(this, value);
            }
        }

        public bool isActiveAndEnabled => enabledFlag && gameObject != null && gameObject.activeInHierarchy;
    }
}
