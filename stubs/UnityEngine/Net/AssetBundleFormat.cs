// The stand-in asset bundle format (ours, knows nothing of the game): a zip whose entries are name.txt (TextAsset), name.png (Texture2D) and name.json (a GameObject hierarchy description, built as an engine asset).
//
// Hierarchy description (name.json), every key optional except "name":
//   node     := { "name": str, "tag": str, "active": bool, "position": [x,y,z], "scale": [x,y,z],
//                 "renderer": { "material": material }, "collider": "MeshCollider" | "BoxCollider",
//                 "children": [ node, ... ] }
//   material := { "name": str, "color": [r,g,b,a], "colors": { prop: [r,g,b,a] },
//                 "textures": { prop: texture }, "floats": { prop: number } }     (colours 0..1)
//   texture  := "entryName"                                    (name.png of the same bundle)
//             | { "name": str, "width": int, "height": int, "fill": [r,g,b,a], "shape": "full" | "ellipse" }
//                                                              (a generated mask: fill inside the shape, clear outside)
// Each renderer gets its own Material; "mainTexture" / "_MainTex" set the main texture.
using System;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    internal static class AssetBundleFormat
    {
        /// <summary>The asset type an entry of this extension becomes.</summary>
        internal static Type AssetType(string extension)
        {
            switch (extension)
            {
                case ".png": return typeof(Texture2D);
                case ".json": return typeof(GameObject);
                default: return typeof(TextAsset);
            }
        }

        internal static Object Build(string name, string extension, byte[] bytes, AssetBundle bundle)
        {
            switch (extension)
            {
                case ".png":
                    var tex = new Texture2D(2, 2);
                    if (!tex.LoadImage(bytes))
                    {
                        Debug.LogError("AssetBundle: bad image " + name + extension);
                        return null;
                    }
                    tex.name = name;
                    return tex;
                case ".json":
                    try
                    {
                        using (var doc = JsonDocument.Parse(bytes))
                        {
                            return BuildHierarchy(name, doc.RootElement, bundle);
                        }
                    }
                    catch (JsonException e)
                    {
                        Debug.LogError("AssetBundle: bad hierarchy " + name + extension + ": " + e.Message);
                        return null;
                    }
                default:
                    return new TextAsset(name, bytes);
            }
        }

        /// <summary>A GameObject asset (outside every scene) built from a hierarchy description.</summary>
        internal static GameObject BuildHierarchy(string assetName, JsonElement node, AssetBundle bundle)
        {
            var go = Engine.NewAsset(assetName);
            Fill(go, node, bundle);
            return go;
        }

        private static void Fill(GameObject go, JsonElement node, AssetBundle bundle)
        {
            JsonElement value;
            if (node.TryGetProperty("tag", out value))
            {
                go.tag = value.GetString();
            }
            if (node.TryGetProperty("position", out value))
            {
                go.transform.localPosition = ReadVector(value, Vector3.zero);
            }
            if (node.TryGetProperty("scale", out value))
            {
                go.transform.localScale = ReadVector(value, Vector3.one);
            }
            if (node.TryGetProperty("renderer", out value))
            {
                var renderer = go.AddComponent<MeshRenderer>();
                go.AddComponent<MeshFilter>();
                JsonElement material;
                if (value.TryGetProperty("material", out material))
                {
                    renderer.sharedMaterial = ReadMaterial(material, go.name, bundle);
                }
            }
            if (node.TryGetProperty("collider", out value))
            {
                switch (value.GetString())
                {
                    case "BoxCollider":
                        go.AddComponent<BoxCollider>();
                        break;
                    case "MeshCollider":
                        go.AddComponent<MeshCollider>();
                        break;
                    default:
                        Debug.LogError("AssetBundle: unknown collider " + value.GetString() + " on " + go.name);
                        break;
                }
            }
            if (node.TryGetProperty("children", out value))
            {
                foreach (var childNode in value.EnumerateArray())
                {
                    JsonElement childName;
                    var child = Engine.NewAsset(childNode.TryGetProperty("name", out childName) ? childName.GetString() : "GameObject");
                    child.transform.SetParent(go.transform, false);
                    Fill(child, childNode, bundle);
                }
            }
            if (node.TryGetProperty("active", out value) && value.ValueKind == JsonValueKind.False)
            {
                go.SetActive(false);
            }
        }

        private static Material ReadMaterial(JsonElement node, string ownerName, AssetBundle bundle)
        {
            var material = new Material(Shader.Find("Standard"));
            JsonElement value;
            material.name = node.TryGetProperty("name", out value) ? value.GetString() : ownerName;
            if (node.TryGetProperty("color", out value))
            {
                material.color = ReadColor(value);
            }
            if (node.TryGetProperty("colors", out value))
            {
                foreach (var property in value.EnumerateObject())
                {
                    material.SetColor(property.Name, ReadColor(property.Value));
                }
            }
            if (node.TryGetProperty("floats", out value))
            {
                foreach (var property in value.EnumerateObject())
                {
                    material.SetFloat(property.Name, property.Value.GetSingle());
                }
            }
            if (node.TryGetProperty("textures", out value))
            {
                foreach (var property in value.EnumerateObject())
                {
                    var tex = ReadTexture(property.Value, material.name + property.Name, bundle);
                    if (property.Name == "mainTexture")
                    {
                        material.mainTexture = tex;
                    }
                    else
                    {
                        material.SetTexture(property.Name, tex);
                    }
                }
            }
            return material;
        }

        private static Texture2D ReadTexture(JsonElement node, string defaultName, AssetBundle bundle)
        {
            if (node.ValueKind == JsonValueKind.String)
            {
                var found = bundle != null ? bundle.LoadTexture(node.GetString()) : null;
                if (found == null)
                {
                    Debug.LogError("AssetBundle: no texture entry " + node.GetString());
                }
                return found;
            }
            JsonElement value;
            var width = node.TryGetProperty("width", out value) ? value.GetInt32() : 8;
            var height = node.TryGetProperty("height", out value) ? value.GetInt32() : 8;
            var fill = node.TryGetProperty("fill", out value) ? ReadColor(value) : new Color(1f, 1f, 1f, 1f);
            var ellipse = node.TryGetProperty("shape", out value) && value.GetString() == "ellipse";
            var tex = new Texture2D(width, height);
            tex.SetPixels(Mask(width, height, fill, ellipse));
            tex.Apply();
            tex.name = node.TryGetProperty("name", out value) ? value.GetString() : defaultName;
            return tex;
        }

        /// <summary>Pixels (row by row from the bottom) of a mask: fill inside the shape, clear outside.</summary>
        internal static Color[] Mask(int width, int height, Color fill, bool ellipse)
        {
            var pixels = new Color[width * height];
            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    var isInside = true;
                    if (ellipse)
                    {
                        var dx = (x + 0.5f) / width * 2f - 1f;
                        var dy = (y + 0.5f) / height * 2f - 1f;
                        isInside = dx * dx + dy * dy <= 1f;
                    }
                    pixels[y * width + x] = isInside ? fill : new Color(0f, 0f, 0f, 0f);
                }
            }
            return pixels;
        }

        private static Vector3 ReadVector(JsonElement array, Vector3 fallback)
        {
            var v = fallback;
            var i = 0;
            foreach (var item in array.EnumerateArray())
            {
                var f = item.GetSingle();
                if (i == 0) v.x = f;
                else if (i == 1) v.y = f;
                else if (i == 2) v.z = f;
                i++;
            }
            return v;
        }

        private static Color ReadColor(JsonElement array)
        {
            var c = new float[] { 0f, 0f, 0f, 1f };
            var i = 0;
            foreach (var item in array.EnumerateArray())
            {
                if (i < 4)
                {
                    c[i] = item.GetSingle();
                }
                i++;
            }
            return new Color(c[0], c[1], c[2], c[3]);
        }
    }
}
