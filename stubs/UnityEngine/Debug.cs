// Stand-in for Unity's UnityEngine.Debug and ILogger: messages go to <NURIE_DATA>/log.txt, warnings and errors also to stderr.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// ILogger has only logEnabled here, and each message becomes one timestamped line in a file,
    /// with no stack trace or context object as Unity records.
    /// </summary>
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        private sealed class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        private static readonly Logger logger = new Logger();
        private static readonly object gate = new object();
        private static string writerPath;
        private static StreamWriter writer;

        /// <summary>
        /// Every message as (type, text), type one of Log, Warning, Error. Raised even while
        /// unityLogger.logEnabled is false (then nothing is written), so hosts and tests see everything.
        /// </summary>
        internal static event Action<string, string> Logged;

        public static ILogger unityLogger { get { return logger; } }

        public static void Log(object message)
        {
            Write("Log", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning", message);
        }

        public static void LogError(object message)
        {
            Write("Error", message);
        }

        // Unity pauses the editor; nothing pauses here.
        public static void Break()
        {
        }

        private static void Write(string type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Action<string, string> handler = Logged;
            if (handler != null)
            {
                handler(type, text);
            }
            if (!logger.logEnabled)
            {
                return;
            }
            string line = DateTime.Now.ToString("HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + " [" + type + "] " + text;
            if (type != "Log")
            {
                Console.Error.WriteLine("[" + type + "] " + text);
            }
            lock (gate)
            {
                try
                {
                    string path = Application.persistentDataPath + "/log.txt";
                    if (writer == null || writerPath != path)
                    {
                        if (writer != null)
                        {
                            writer.Dispose();
                        }
                        writer = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                        writer.AutoFlush = true;
                        writerPath = path;
                    }
                    writer.WriteLine(line);
                }
                catch (IOException)
                {
                    // An IOException loses this message and drops the writer; the next message
                    // opens the file again.
                    writer = null;
                }
            }
        }
    }
}
