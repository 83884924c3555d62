// Stand-in for Easy Save 2's ES2Writer (global namespace): values written in order or by tag, stored on Save.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

public class ES2Writer : IDisposable
{
    private readonly string path;
    private readonly List<JsonNode> untagged = new List<JsonNode>();
    private readonly Dictionary<string, JsonNode> tagged = new Dictionary<string, JsonNode>();

    private ES2Writer(string path)
    {
        this.path = path;
    }

    public static ES2Writer Create(string identifier)
    {
        string tag;
        return new ES2Writer(ES2File.ParseIdentifier(identifier, out tag));
    }

    public void Write<T>(T param)
    {
        untagged.Add(ES2File.Encode(param));
    }

    public void Write<T>(T[] param, string tag)
    {
        tagged[tag] = ES2File.Encode(param);
    }

    public void Save()
    {
        Save(true);
    }

    // checkForOverwrite: keep the file's other tags and replace the ones written; otherwise the file holds only what was written.
    public void Save(bool checkForOverwrite)
    {
        ES2File file = checkForOverwrite ? ES2File.Open(path) : ES2File.Empty(path);
        if (untagged.Count > 0)
        {
            file.Untagged.Clear();
            file.Untagged.AddRange(untagged);
        }
        foreach (KeyValuePair<string, JsonNode> kv in tagged)
        {
            file.Tagged[kv.Key] = kv.Value;
        }
        file.Write();
        untagged.Clear();
        tagged.Clear();
    }

    public void Dispose()
    {
    }
}
