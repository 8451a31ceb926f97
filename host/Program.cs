// The start: plays the Unity player's part. It launches the stand-in server if needed, loads scene 0
// (the objects it holds come from stubs/server/prefabs.json), runs the frame pump in real time and
// does the player's part from standard input, one command a line:
//   tap <object>              tap the Button on the active object with that name or path (the rest of the line)
//   type <object> <text>      type into its InputField (then ends the edit)
//   show <object>             set that object active (a panel a button of the scene is wired to open with SetActive)
//   call [<object>/]<Type.Method> [args] call a method of the live component of that type, or of the one on that
//                             object (a handler a button is wired to); an argument is a value, an enum name, a point
//                             x,y,z, or the name or path of an object for an object or a component; optional ones may
//                             be left out
//   load <scene>              SceneManager.LoadScene
//   wait <seconds>            let the game run
//   screen                    print the active objects with their texts
//   quit                      (also at the end of the input)
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

static class Program
{
    static readonly BlockingCollection<string> commands = new BlockingCollection<string>();

    static void Main()
    {
        Server.EnsureRunning();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.Add("quit");
        }) { IsBackground = true }.Start();

        SceneManager.LoadScene(0);
        float waitUntil = 0;
        while (true)
        {
            UnityEngine.StandIn.Player.Frame();
            Thread.Sleep(16);
            if (Time.unscaledTime < waitUntil || !commands.TryTake(out var line)) continue;
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) continue;
            string rest = line.Trim().Substring(parts[0].Length).Trim();
            try
            {
                switch (parts[0])
                {
                    case "quit": Server.Stop(); return;
                    case "wait": waitUntil = Time.unscaledTime + float.Parse(parts[1]); break;
                    case "load": SceneManager.LoadScene(parts[1]); break;
                    case "screen": Screen(); break;
                    case "tap": Find(rest).GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current)); break;
                    case "type":
                        var field = Find(parts[1]).GetComponent<InputField>();
                        field.text = parts.Length > 2 ? parts[2] : "";
                        field.onEndEdit.Invoke(field.text);
                        break;
                    case "show": Find(rest).SetActive(true); break;
                    case "call": Call(parts[1], parts.Skip(2).FirstOrDefault()); break;
                    default: Console.WriteLine("unknown command: " + parts[0]); break;
                }
            }
            catch (Exception e) { Console.WriteLine($"{line}: {e.GetBaseException().Message}"); }
        }
    }

    // A path's last child that nothing has asked for yet is made by its placeholder parent, as the scene would hold it.
    static GameObject Find(string name)
    {
        var go = GameObject.Find(name);
        int slash = name.LastIndexOf('/');
        if (go == null && slash > 0) go = Find(name.Substring(0, slash)).transform.Find(name.Substring(slash + 1))?.gameObject;
        return go ?? throw new ArgumentException("no active object " + name);
    }

    static void Call(string target, string args)
    {
        int dot = target.LastIndexOf('.'), slash = target.LastIndexOf('/');
        var type = Scenery.FindType(target.Substring(slash + 1, dot - slash - 1)) ?? throw new ArgumentException("no type " + target.Substring(0, dot));
        var component = (slash > 0 ? Find(target.Substring(0, slash)).GetComponent(type) : UnityEngine.Object.FindObjectOfType(type))
            ?? throw new ArgumentException("no live " + type.Name);
        var values = args == null ? new string[0] : args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .First(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Count(p => !p.IsOptional) <= values.Length && m.GetParameters().Length >= values.Length);
        // An enum by name; an object or a component (a widget the scene wires to the handler) by its object's name or path.
        var converted = method.GetParameters().Select((p, i) => i >= values.Length ? p.DefaultValue : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, values[i])
            : p.ParameterType == typeof(GameObject) ? Find(values[i])
            : typeof(Component).IsAssignableFrom(p.ParameterType) ? Find(values[i]).GetComponent(p.ParameterType)
            : p.ParameterType == typeof(Vector3) ? ToVector(values[i]) : Convert.ChangeType(values[i], p.ParameterType)).ToArray();
        method.Invoke(component, converted);
    }

    // A world point "x,y,z", such as the place a touch lands on the table.
    static object ToVector(string xyz)
    {
        var v = xyz.Split(',').Select(float.Parse).ToArray();
        return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
    }

    static void Screen()
    {
        foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null)) Print(go.transform, 0);
    }

    static void Print(Transform t, int depth)
    {
        var go = t.gameObject;
        if (!go.activeInHierarchy) return;
        // GetComponents: a placeholder's GetComponent would add the component it looks for.
        string text = go.GetComponents<Text>().FirstOrDefault()?.text ?? go.GetComponents<InputField>().FirstOrDefault()?.text ?? go.GetComponents<TMPro.TMP_Text>().FirstOrDefault()?.text;
        Console.WriteLine(new string(' ', depth * 2) + go.name + (string.IsNullOrEmpty(text) ? "" : ": " + text));
        foreach (Transform child in t) Print(child, depth + 1);
    }
}
