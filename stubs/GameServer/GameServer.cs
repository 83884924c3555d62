// The stand-in game server: serves the files of www/ over HTTP on 127.0.0.1, answers time.php, and zips *.assetBundle folders on the fly.
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 that plays the game's servers: the version file, time.php and
    /// the stage asset bundles. Requests are answered by path; the query string is ignored.
    /// </summary>
    public sealed class NurieGameServer : IDisposable
    {
        public const int DefaultPort = 8765;

        private readonly HttpListener listener = new HttpListener();
        private readonly string root;
        private readonly TextWriter log;
        private Task loop;

        public string Root => root;

        public NurieGameServer(int port, string wwwRoot, TextWriter log = null)
        {
            root = Path.GetFullPath(wwwRoot);
            this.log = log;
            listener.Prefixes.Add("http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/");
        }

        /// <summary>The www/ folder next to the program (copied there by the build).</summary>
        public static string DefaultRoot()
        {
            return Path.Combine(AppContext.BaseDirectory, "www");
        }

        /// <summary>The port of NURIE_SERVER (e.g. http://127.0.0.1:8765), or 8765.</summary>
        public static int PortFromEnvironment()
        {
            var server = Environment.GetEnvironmentVariable("NURIE_SERVER");
            if (!string.IsNullOrEmpty(server) && Uri.TryCreate(server, UriKind.Absolute, out var uri))
            {
                return uri.Port;
            }
            return DefaultPort;
        }

        public void Start()
        {
            listener.Start();
            loop = Task.Run(Loop);
        }

        public void Dispose()
        {
            try
            {
                listener.Stop();
                listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
            try
            {
                loop?.Wait(2000);
            }
            catch (AggregateException)
            {
            }
        }

        private async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            int status;
            try
            {
                status = Answer(path, context.Response);
            }
            catch (Exception e)
            {
                status = 500;
                TryWrite(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
            }
            if (log != null)
            {
                lock (log)
                {
                    log.WriteLine(status.ToString(CultureInfo.InvariantCulture) + " " + context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
                    log.Flush();
                }
            }
        }

        private int Answer(string path, HttpListenerResponse response)
        {
            if (path.EndsWith("time.php", StringComparison.Ordinal))
            {
                var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
                return TryWrite(response, 200, "text/plain", Encoding.ASCII.GetBytes(now));
            }

            var local = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
            var inside = local == root || local.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal);
            if (inside && File.Exists(local))
            {
                return TryWrite(response, 200, ContentType(local), File.ReadAllBytes(local));
            }
            if (inside && Directory.Exists(local) && local.EndsWith(".assetBundle", StringComparison.Ordinal))
            {
                return TryWrite(response, 200, "application/octet-stream", ZipFolder(local));
            }
            return TryWrite(response, 404, "text/plain", Encoding.ASCII.GetBytes("404 Not Found"));
        }

        /// <summary>A folder as a zip: its files by their path inside the folder, in name order.</summary>
        internal static byte[] ZipFolder(string folder)
        {
            var files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
            Array.Sort(files, StringComparer.Ordinal);
            using (var memory = new MemoryStream())
            {
                using (var zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
                {
                    foreach (var file in files)
                    {
                        var name = Path.GetRelativePath(folder, file).Replace(Path.DirectorySeparatorChar, '/');
                        var entry = zip.CreateEntry(name, CompressionLevel.Optimal);
                        entry.LastWriteTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
                        using (var target = entry.Open())
                        using (var source = File.OpenRead(file))
                        {
                            source.CopyTo(target);
                        }
                    }
                }
                return memory.ToArray();
            }
        }

        private static string ContentType(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".json": return "application/json";
                case ".txt": return "text/plain; charset=utf-8";
                case ".png": return "image/png";
                default: return "application/octet-stream";
            }
        }

        private static int TryWrite(HttpListenerResponse response, int status, string type, byte[] body)
        {
            try
            {
                response.StatusCode = status;
                response.ContentType = type;
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
                response.OutputStream.Close();
            }
            catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException)
            {
                // The client went away; nothing to answer.
            }
            return status;
        }
    }

    public static class Program
    {
        /// <summary>Serves the www/ folder beside the program on the port of NURIE_SERVER (default 8765). Stop with Ctrl+C.</summary>
        public static int Main()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            var port = NurieGameServer.PortFromEnvironment();
            var root = NurieGameServer.DefaultRoot();
            if (!Directory.Exists(root))
            {
                Console.Error.WriteLine("GameServer: no folder " + root);
                return 2;
            }

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();

            using (var server = new NurieGameServer(port, root, Console.Out))
            {
                try
                {
                    server.Start();
                }
                catch (HttpListenerException e)
                {
                    Console.Error.WriteLine("GameServer: cannot listen on 127.0.0.1:" + port + ": " + e.Message);
                    return 1;
                }
                Console.WriteLine("GameServer: serving " + server.Root + " on http://127.0.0.1:" + port + "/");
                stop.Wait();
            }
            return 0;
        }
    }
}
