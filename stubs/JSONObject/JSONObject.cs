// Stand-in for the JSONObject plug-in (a small JSON tree for Unity). Not the plug-in's code; only
// what src/ calls, written from its callers.
// A node is an object (keys and list in step), an array (list), a string, a number, a bool or null.
// ToString of an object or array is its JSON text. ToString of a string is its text between quotes
// as it is, since the callers trim the quotes to read the value back (and a string that holds JSON
// gives that JSON once trimmed). Text that is not JSON becomes a string node holding that text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class JSONObject
{
    enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    Type type = Type.NULL;
    /// <summary>An object's field names, in order.</summary>
    public List<string> keys;
    List<JSONObject> list;
    string str;
    double n;
    bool b;

    /// <summary>An empty object, ready for AddField.</summary>
    public JSONObject()
    {
        type = Type.OBJECT;
        keys = new List<string>();
        list = new List<JSONObject>();
    }

    /// <summary>Reads JSON text.</summary>
    public JSONObject(string text)
    {
        JToken token;
        try { token = Parse(text); }
        catch (JsonException) { type = Type.STRING; str = text ?? ""; return; }
        Fill(token);
    }

    JSONObject(JToken token) { Fill(token); }

    JSONObject(Type type) { this.type = type; }

    static JToken Parse(string text)
    {
        if (string.IsNullOrWhiteSpace(text)) throw new JsonReaderException("no JSON text");
        using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
        {
            var token = JToken.ReadFrom(reader);
            if (reader.Read()) throw new JsonReaderException("text after the JSON value");
            return token;
        }
    }

    void Fill(JToken token)
    {
        switch (token.Type)
        {
            case JTokenType.Object:
                type = Type.OBJECT;
                keys = new List<string>();
                list = new List<JSONObject>();
                foreach (var p in ((JObject)token).Properties()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
                break;
            case JTokenType.Array:
                type = Type.ARRAY;
                list = new List<JSONObject>();
                foreach (var item in (JArray)token) list.Add(new JSONObject(item));
                break;
            case JTokenType.Integer:
            case JTokenType.Float:
                type = Type.NUMBER; n = token.ToObject<double>();
                break;
            case JTokenType.Boolean:
                type = Type.BOOL; b = (bool)token;
                break;
            case JTokenType.Null:
            case JTokenType.Undefined:
                type = Type.NULL;
                break;
            default:
                type = Type.STRING; str = token.ToString();
                break;
        }
    }

    /// <summary>A field's value, or null when this is not an object or has no such field.</summary>
    public JSONObject GetField(string name)
    {
        if (type != Type.OBJECT) return null;
        int i = keys.IndexOf(name);
        return i < 0 ? null : list[i];
    }

    public bool HasField(string name) => type == Type.OBJECT && keys.Contains(name);

    public JSONObject this[int index] => list[index];

    /// <summary>Children of an object or array; 0 for any other node.</summary>
    public int Count => list == null ? 0 : list.Count;

    public void AddField(string name, string value) => Add(name, value == null ? new JSONObject(Type.NULL) : new JSONObject(Type.STRING) { str = value });
    public void AddField(string name, int value) => Add(name, new JSONObject(Type.NUMBER) { n = value });
    /// <summary>A float is kept as the decimal it prints as (12.8f stays 12.8).</summary>
    public void AddField(string name, float value) => Add(name, new JSONObject(Type.NUMBER) { n = double.Parse(value.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) });
    public void AddField(string name, bool value) => Add(name, new JSONObject(Type.BOOL) { b = value });

    void Add(string name, JSONObject value)
    {
        keys.Add(name);
        list.Add(value);
    }

    /// <summary>Tells whether the node exists, so `if (obj.GetField("x"))` tests for the field.</summary>
    public static implicit operator bool(JSONObject o) => !ReferenceEquals(o, null);

    public override string ToString() => type == Type.STRING ? "\"" + str + "\"" : Write(new StringBuilder()).ToString();

    StringBuilder Write(StringBuilder sb)
    {
        switch (type)
        {
            case Type.OBJECT:
                sb.Append('{');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    sb.Append(JsonConvert.ToString(keys[i])).Append(':');
                    list[i].Write(sb);
                }
                return sb.Append('}');
            case Type.ARRAY:
                sb.Append('[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    list[i].Write(sb);
                }
                return sb.Append(']');
            case Type.STRING: return sb.Append(JsonConvert.ToString(str));
            case Type.NUMBER: return sb.Append(Number(n));
            case Type.BOOL: return sb.Append(b ? "true" : "false");
            default: return sb.Append("null");
        }
    }

    /// <summary>Whole numbers without a decimal point (callers int.Parse them), others as short as they round-trip.</summary>
    static string Number(double d)
    {
        if (Math.Floor(d) == d && Math.Abs(d) < 1e15) return ((long)d).ToString(CultureInfo.InvariantCulture);
        return d.ToString("R", CultureInfo.InvariantCulture);
    }
}
