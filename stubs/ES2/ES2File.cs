// Internal store behind the Easy Save 2 stand-in: one JSON file per ES2 file, holding untagged values and tagged ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// Easy Save 2 writes its own binary format. This stub writes each file as indented JSON instead,
/// so files saved by the library cannot be read here, nor these files by the library.
/// </summary>
internal sealed class ES2File
{
    // File layout: {"untagged":[v, ...], "tagged":{"tag": v, ...}}
    internal readonly List<JsonNode> Untagged = new List<JsonNode>();
    internal readonly Dictionary<string, JsonNode> Tagged = new Dictionary<string, JsonNode>();

    internal readonly string FullPath;

    private ES2File(string fullPath)
    {
        FullPath = fullPath;
    }

    // "name.es?tag=x" → the file under Application.persistentDataPath (relative names) and the tag (null when none).
    internal static string ParseIdentifier(string identifier, out string tag)
    {
        tag = null;
        string path = identifier;
        int q = identifier.IndexOf('?');
        if (q >= 0)
        {
            path = identifier.Substring(0, q);
            // Only the tag parameter is read, and the others are ignored. Easy Save 2 acts on
            // further identifier parameters, such as encrypt and password.
            foreach (string part in identifier.Substring(q + 1).Split('&'))
            {
                if (part.StartsWith("tag=", StringComparison.Ordinal))
                {
                    tag = Uri.UnescapeDataString(part.Substring(4));
                }
            }
        }
        return Path.IsPathRooted(path) ? path : Path.Combine(Application.persistentDataPath, path);
    }

    // The file, which must exist.
    internal static ES2File OpenExisting(string fullPath)
    {
        if (!File.Exists(fullPath))
        {
            throw new FileNotFoundException("ES2: no file " + fullPath, fullPath);
        }
        return Open(fullPath);
    }

    internal static ES2File Open(string fullPath)
    {
        ES2File file = new ES2File(fullPath);
        if (!File.Exists(fullPath))
        {
            return file;
        }
        JsonObject root = JsonNode.Parse(File.ReadAllText(fullPath)) as JsonObject;
        if (root == null)
        {
            throw new IOException("ES2: " + fullPath + " is not an ES2 file");
        }
        if (root["untagged"] is JsonArray untagged)
        {
            foreach (JsonNode node in untagged)
            {
                file.Untagged.Add(node);
            }
        }
        if (root["tagged"] is JsonObject tagged)
        {
            foreach (KeyValuePair<string, JsonNode> kv in tagged)
            {
                file.Tagged[kv.Key] = kv.Value;
            }
        }
        return file;
    }

    internal static ES2File Empty(string fullPath)
    {
        return new ES2File(fullPath);
    }

    internal void Write()
    {
        JsonArray untagged = new JsonArray();
        foreach (JsonNode node in Untagged)
        {
            untagged.Add(node == null ? null : node.DeepClone());
        }
        JsonObject tagged = new JsonObject();
        foreach (KeyValuePair<string, JsonNode> kv in Tagged)
        {
            tagged[kv.Key] = kv.Value == null ? null : kv.Value.DeepClone();
        }
        JsonObject root = new JsonObject { ["untagged"] = untagged, ["tagged"] = tagged };
        string dir = Path.GetDirectoryName(FullPath);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllText(FullPath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
    }

    // ---- values <-> JSON ----

    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    internal static JsonNode Encode(object value)
    {
        if (value == null)
        {
            return null;
        }
        Type t = value.GetType();
        if (value is string || t.IsPrimitive || t.IsEnum || value is decimal)
        {
            return JsonSerializer.SerializeToNode(value, t, options);
        }
        if (value is IEnumerable list)
        {
            JsonArray array = new JsonArray();
            foreach (object item in list)
            {
                array.Add(Encode(item));
            }
            return array;
        }
        if (t.IsValueType && t.Namespace == "UnityEngine")
        {
            // Colour, vectors and the like: their public fields (r, g, b, a / x, y, z ...).
            JsonObject obj = new JsonObject();
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                obj[f.Name] = Encode(f.GetValue(value));
            }
            return obj;
        }
        return JsonSerializer.SerializeToNode(value, t, options);
    }

    internal static object Decode(JsonNode node, Type t)
    {
        if (node == null)
        {
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }
        if (t.IsArray)
        {
            Type element = t.GetElementType();
            JsonArray source = node as JsonArray ?? new JsonArray(node.DeepClone());
            Array array = Array.CreateInstance(element, source.Count);
            for (int i = 0; i < source.Count; i++)
            {
                array.SetValue(Decode(source[i], element), i);
            }
            return array;
        }
        if (t.IsValueType && t.Namespace == "UnityEngine" && node is JsonObject obj)
        {
            object boxed = Activator.CreateInstance(t);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                JsonNode field;
                if (obj.TryGetPropertyValue(f.Name, out field))
                {
                    f.SetValue(boxed, Decode(field, f.FieldType));
                }
            }
            return boxed;
        }
        return node.Deserialize(t, options);
    }
}
