// Stand-in for Easy Save 2's ES2Reader (global namespace): reads a file's untagged values in order, or by tag.
using System;
using System.IO;

public class ES2Reader : IDisposable
{
    private readonly ES2File file;
    private int next;

    private ES2Reader(ES2File file)
    {
        this.file = file;
    }

    public static ES2Reader Create(string identifier)
    {
        string tag;
        string path = ES2File.ParseIdentifier(identifier, out tag);
        return new ES2Reader(ES2File.OpenExisting(path));
    }

    public T Read<T>()
    {
        if (next >= file.Untagged.Count)
        {
            throw new EndOfStreamException("ES2: no more data in " + file.FullPath);
        }
        return (T)ES2File.Decode(file.Untagged[next++], typeof(T));
    }

    public T[] ReadArray<T>(string tag)
    {
        if (!file.Tagged.ContainsKey(tag))
        {
            throw new ArgumentException("ES2: tag '" + tag + "' not found in " + file.FullPath);
        }
        return (T[])ES2File.Decode(file.Tagged[tag], typeof(T[]));
    }

    public bool TagExists(string tag)
    {
        return file.Tagged.ContainsKey(tag);
    }

    /// <summary>
    /// Empty here, because Create reads the whole file at once. The library's reader closes its
    /// open file at this point.
    /// </summary>
    public void Dispose()
    {
    }
}
