// What Unity gets from scenes and prefabs, in the stand-in engine: blank placeholders for the
// serialized fields the inspector would have wired, prefabs and scenes built from component data
// (stubs/server/prefabs.json: component type names per prefab and per scene, nothing about layout),
// and Instantiate's copy of a hierarchy. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static partial class Scenery
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;
        static JObject data;
        static bool gamesLoaded;

        /// <summary>The component data of prefabs, bundles and scenes.</summary>
        public static JObject Data => data ??= JObject.Parse(File.ReadAllText(Path.Combine(Player.RootFolder, "stubs", "server", "prefabs.json")));

        /// <summary>A blank object standing for scene content: Find makes missing children, GetComponent missing components.</summary>
        public static GameObject Placeholder(string name, bool asset = false, Transform parent = null)
        {
            var go = asset ? new GameObject(name, true) : new GameObject(name);
            go.isPlaceholder = true;
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>A type by full name in the loaded assemblies; the project's own assembly is "Games".</summary>
        public static Type FindType(string name)
        {
            if (!gamesLoaded)
            {
                gamesLoaded = true;
                try { Assembly.Load("Games"); } catch (IOException) { }
            }
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                if (asm.GetType(name) is Type t) return t;
            return null;
        }

        /// <summary>A prefab asset (not in the scene) carrying the named components.</summary>
        public static GameObject Prefab(string name, IEnumerable<string> componentTypes)
            => AddComponents(Placeholder(name, true), componentTypes);

        static GameObject AddComponents(GameObject go, IEnumerable<string> componentTypes)
        {
            foreach (var entry in componentTypes)
            {
                // "child/path/Type" puts the component on that child: the objects a prefab's scripts move among each other.
                int slash = entry.LastIndexOf('/');
                var typeName = entry.Substring(slash + 1);
                var t = FindType(typeName);
                if (t == null) Debug.LogWarning($"prefab {go.name}: component type {typeName} is not in the build");
                else
                {
                    var component = (slash < 0 ? go : go.transform.Find(entry.Substring(0, slash)).gameObject).AddComponent(t);
                    if (component is AudioSource audio) audio.clip = new AudioClip { name = go.name }; // its clip: a blank
                }
            }
            return go;
        }

        /// <summary>Child-object data on an object made for it: "active": false leaves it off (a panel the code shows
        /// with SetActive), "components" are added, "inactive" lists paths under it that start off, "sprite" names
        /// the blank sprite its SpriteRenderer shows, "text" the label its Text shows, "position" [x, y, z] is its
        /// local position (where the code compares positions), "children" are child objects of the same form (where the code counts or indexes them).</summary>
        static GameObject Child(JObject data, GameObject made)
        {
            if (data["active"]?.Type == JTokenType.Boolean && !(bool)data["active"]) made.activeSelfFlag = false;
            if (data["position"] is JArray p) made.transform.localPosition = new Vector3((float)p[0], (float)p[1], (float)p[2]);
            AddComponents(made, data["components"]?.Select(t => (string)t) ?? Enumerable.Empty<string>());
            foreach (var path in data["inactive"] ?? new JArray()) made.transform.Find((string)path).gameObject.activeSelfFlag = false;
            if (data["sprite"] != null) made.GetComponent<SpriteRenderer>().sprite = new Sprite { name = (string)data["sprite"] };
            if (data["text"] != null) made.GetComponent<UI.Text>().text = (string)data["text"];
            foreach (var child in data["children"]?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
                Child(child, Placeholder((string)child["name"], made.isAsset, made.transform));
            return made;
        }

        internal static readonly Dictionary<string, GameObject> namedPrefabs = new Dictionary<string, GameObject>();

        /// <summary>The prefab asset named in prefabs.json's "prefabs" (one per name, built on first use), or null; an item of
        /// its list is a component type name or child-object data (see Child).</summary>
        public static GameObject NamedPrefab(string name)
        {
            if (namedPrefabs.TryGetValue(name, out var go) && !Object.IsNull(go)) return go;
            if (!(Data["prefabs"]?[name] is JArray types)) return null;
            go = namedPrefabs[name] = Placeholder(name, true);
            foreach (var item in types)
                if (item is JObject child) Child(child, Placeholder((string)child["name"], true, go.transform));
                else AddComponents(go, new[] { (string)item });
            return go;
        }

        /// <summary>Unloads the scene (all but DontDestroyOnLoad objects) and builds the scene's objects from data.</summary>
        internal static void BuildScene(int index)
        {
            foreach (var go in Player.SceneObjects().Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToList())
                Player.DestroyNow(go);
            SceneManager.activeIndex = index;
            var roots = new Dictionary<string, GameObject>();
            if (Data["scenes"]?[index.ToString()] is JArray types)
                foreach (var typeName in types.Select(t => (string)t))
                {
                    // "root/child/Type": the component goes on that child of the scene's root object of that name.
                    int slash = typeName.IndexOf('/');
                    if (slash > 0)
                    {
                        var root = typeName.Substring(0, slash);
                        if (!roots.TryGetValue(root, out var go)) go = roots[root] = Placeholder(root);
                        Lifecycle.Guard(() => AddComponents(go, new[] { typeName.Substring(slash + 1) }));
                        continue;
                    }
                    var t = FindType(typeName);
                    if (t == null) Debug.LogWarning($"scene {index}: component type {typeName} is not in the build");
                    else Lifecycle.Guard(() => Placeholder(t.Name).AddComponent(t));
                }
            SceneManager.RaiseLoaded(index);
        }

        static bool Serialized(FieldInfo f)
            => !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
               && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
               && !f.IsDefined(typeof(HideInInspector), true);

        /// <summary>Gives each serialized field of a project component what a scene would hold: the value that
        /// prefabs.json's "fields" names for "Object/Type.field" (that object, e.g. one prefab) or else for
        /// "Type.field" (as the inspector would), else a blank when it is null.</summary>
        internal static void FillSerializedFields(Component c, int depth)
        {
            for (var t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
                foreach (var f in t.GetFields(Fields).Where(Serialized))
                    if ((Data["fields"]?[c.gameObject.name + "/" + t.FullName + "." + f.Name] ?? Data["fields"]?[t.FullName + "." + f.Name]) is JToken value) f.SetValue(c, FromData(value, f.FieldType, f.Name, c, depth));
                    else if (f.GetValue(c) == null) f.SetValue(c, Blank(f.FieldType, f.Name, c, depth));
        }

        /// <summary>A field's value from data: a list fills an array or List; a name is a prefab of "prefabs"
        /// (or its component) or else a blank of that name (of a [Serializable] class: blank fields under that name);
        /// {"name", "components", ...} is a blank child of that name made as Child says; null stays null; anything
        /// else is the value itself.</summary>
        static object FromData(JToken value, Type type, string name, Component owner, int depth)
        {
            if (value.Type == JTokenType.Null) return null;
            if (value is JArray list && (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = list.Select(v => FromData(v, element, name, owner, depth)).ToList();
                var result = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                    if (result is Array a) a.SetValue(items[i], i); else result.Add(items[i]);
                return result;
            }
            if (!typeof(Object).IsAssignableFrom(type))
                return value.Type == JTokenType.String && IsSerializableClass(type) ? Blank(type, (string)value, owner, depth, false) : value.ToObject(type);
            if (value is JObject child && Blank(typeof(GameObject), (string)child["name"], owner, depth, false) is GameObject made)
                return type == typeof(GameObject) ? Child(child, made) : (object)Child(child, made).GetComponent(type);
            var prefab = NamedPrefab((string)value);
            if (prefab == null) return Blank(type, (string)value, owner, depth, false);
            if (type == typeof(GameObject)) return prefab;
            if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type) ?? prefab.AddComponent(type);
            return null;
        }

        /// <summary>A project class the inspector serializes by value: [Serializable], with a parameterless constructor.</summary>
        internal static bool IsSerializableClass(Type type) => type.IsClass && type.IsDefined(typeof(SerializableAttribute), false)
            && type.Assembly != typeof(object).Assembly && type.GetConstructor(Type.EmptyTypes) != null;

        static object Blank(Type type, string name, Component owner, int depth, bool live = true)
        {
            // A name given as a path ("label/text") puts the blank under placeholders of that path; one
            // starting with "/" is taken from the object's root ("/wheel/slot1": a sibling's child).
            var parent = name.StartsWith("/") ? owner.transform.root : owner.transform;
            if (name.Contains('/')) { parent = parent.Find(name.Substring(0, name.LastIndexOf('/'))) ?? parent; name = name.Substring(name.LastIndexOf('/') + 1); }
            if (type == typeof(string)) return "";
            if (type.IsArray) return type.GetArrayRank() == 1 ? Array.CreateInstance(type.GetElementType(), 0) : null;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type == typeof(GameObject)) return depth < 3 ? Placeholder(name, owner.gameObject.isAsset, parent) : null;
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || depth >= 3) return null;
                bool project = type.Assembly != engine;
                if (project)
                {
                    if (depth >= 1 && live) return null;
                    var existing = Player.LiveComponents(type, true).FirstOrDefault();
                    if (existing != null && !owner.gameObject.isAsset && live) return existing;
                }
                var go = Placeholder(name, owner.gameObject.isAsset, parent);
                if (project) go.activeSelfFlag = false;
                var comp = go.AddComponent(type);
                if (project) FillSerializedFields(comp, depth + 1);
                else if (comp is AudioSource audio) audio.clip = new AudioClip { name = name }; // its clip: a blank
                return comp;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
                var asset = (Object)Activator.CreateInstance(type);
                asset.name = name;
                return asset;
            }
            if (IsSerializableClass(type) && depth < 3)
            {
                var value = Activator.CreateInstance(type);
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(Serialized))
                    if (f.GetValue(value) == null && (!live || !typeof(Object).IsAssignableFrom(f.FieldType)))
                        f.SetValue(value, Blank(f.FieldType, live ? f.Name : name + "/" + f.Name, owner, depth + 1, live));
                return value;
            }
            return null;
        }
    }

    /// <summary>Instantiate: copies a hierarchy, its components and their serialized fields; references inside it point to the copy.</summary>
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return CloneAsset(original);
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(srcGo, parent, map);
            root.name = srcGo.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            if (root.activeInHierarchy) Lifecycle.HierarchyActiveChanged(root, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelfFlag = src.activeSelfFlag;
            go.isPlaceholder = src.isPlaceholder;
            if (parent != null) go.transform.SetParent(parent, false);
            var rt = (RectTransform)go.transform; var srt = (RectTransform)src.transform;
            rt.localPosition = srt.localPosition; rt.localRotation = srt.localRotation; rt.localScale = srt.localScale;
            rt.sizeDelta = srt.sizeDelta; rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax; rt.pivot = srt.pivot;
            map[src] = go; map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectRef = go;
                go.components.Add(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
                map[c] = copy;
            }
            foreach (Transform child in src.transform) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsStatic || f.IsLiteral || typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    bool engineType = t.Assembly == typeof(Object).Assembly;
                    if (!engineType && !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.IsNotSerialized) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Array a && (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()) || Scenery.IsSerializableClass(a.GetType().GetElementType())))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value != null && Scenery.IsSerializableClass(value.GetType()))
            {
                // A [Serializable] class instance is copied by value, as Unity copies it, with its references remapped.
                var copy = Activator.CreateInstance(value.GetType());
                foreach (var f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, Remap(f.GetValue(value), map));
                return copy;
            }
            return value;
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            for (var t = original.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields)) if (!f.IsStatic && !f.IsLiteral) f.SetValue(copy, f.GetValue(original));
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
