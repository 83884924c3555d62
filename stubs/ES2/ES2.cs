// Stand-in for Easy Save 2's ES2 (global namespace): save/load/exists/delete of values by "file?tag=name" under persistentDataPath.
using System.IO;

public static class ES2
{
    // Without a tag the file holds just this value; with one, the tag is added to the file or replaced.
    public static void Save<T>(T param, string identifier)
    {
        SaveValue(param, identifier);
    }

    public static void Save<T>(T[] param, string identifier)
    {
        SaveValue(param, identifier);
    }

    public static T Load<T>(string identifier)
    {
        return (T)ES2File.Decode(Find(identifier), typeof(T));
    }

    public static T[] LoadArray<T>(string identifier)
    {
        return (T[])ES2File.Decode(Find(identifier), typeof(T[]));
    }

    // Without a tag: the file exists; with one: the file holds the tag.
    public static bool Exists(string identifier)
    {
        string tag;
        string path = ES2File.ParseIdentifier(identifier, out tag);
        if (!File.Exists(path))
        {
            return false;
        }
        return tag == null || ES2File.Open(path).Tagged.ContainsKey(tag);
    }

    // Without a tag the file goes; with one, only the tag.
    public static void Delete(string identifier)
    {
        string tag;
        string path = ES2File.ParseIdentifier(identifier, out tag);
        if (!File.Exists(path))
        {
            return;
        }
        if (tag == null)
        {
            File.Delete(path);
            return;
        }
        ES2File file = ES2File.Open(path);
        if (file.Tagged.Remove(tag))
        {
            file.Write();
        }
    }

    private static void SaveValue(object value, string identifier)
    {
        string tag;
        string path = ES2File.ParseIdentifier(identifier, out tag);
        ES2File file = tag == null ? ES2File.Empty(path) : ES2File.Open(path);
        if (tag == null)
        {
            file.Untagged.Add(ES2File.Encode(value));
        }
        else
        {
            file.Tagged[tag] = ES2File.Encode(value);
        }
        file.Write();
    }

    // The stored value an identifier names: its tag, or the file's first untagged value.
    private static System.Text.Json.Nodes.JsonNode Find(string identifier)
    {
        string tag;
        string path = ES2File.ParseIdentifier(identifier, out tag);
        ES2File file = ES2File.OpenExisting(path);
        if (tag != null)
        {
            System.Text.Json.Nodes.JsonNode node;
            if (!file.Tagged.TryGetValue(tag, out node))
            {
                throw new System.ArgumentException("ES2: tag '" + tag + "' not found in " + path);
            }
            return node;
        }
        if (file.Untagged.Count == 0)
        {
            throw new System.ArgumentException("ES2: no untagged data in " + path);
        }
        return file.Untagged[0];
    }
}
