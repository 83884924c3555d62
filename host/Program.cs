// The host's entry point: settings, scene registration, the first scene, then typed commands from stdin.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

namespace NurieHost
{
    public static class Program
    {
        /// <summary>Stack for the game thread: the block generator recurses deeply (nested coroutines).</summary>
        const int GameThreadStack = 512 * 1024 * 1024;

        /// <summary>
        /// Arguments are read left to right: "--debug" turns on the debug root, "--help" or "-h"
        /// prints usage and returns 0 at once, and anything else is taken as the scene name, so the
        /// last bare argument wins; for example "Host --debug Game" starts Game with debug on.
        /// </summary>
        public static int Main(string[] args)
        {
            bool debug = false;
            string scene = Scenes.Title;
            foreach (string a in args)
            {
                if (a == "--debug")
                {
                    debug = true;
                }
                else if (a == "--help" || a == "-h")
                {
                    Console.WriteLine("usage: Host [--debug] [SCENE]   scenes: " + string.Join(", ", Scenes.All));
                    Console.WriteLine("commands: " + Shell.Commands);
                    return 0;
                }
                else
                {
                    scene = a;
                }
            }
            // The scene name is checked before any thread starts, so an unknown name ends with
            // exit code 2. An unrecognised flag such as "--x" counts as a scene name and fails
            // here too.
            if (Array.IndexOf(Scenes.All, scene) < 0)
            {
                Console.Error.WriteLine("unknown scene: " + scene + " (scenes: " + string.Join(", ", Scenes.All) + ")");
                return 2;
            }

            // All game work runs on this one thread with the large stack above; Main only starts
            // it and waits in Join, then returns 0.
            var thread = new Thread(() =>
            {
                // Settings come first so the environment defaults and the invariant culture are in
                // place before any scene is registered or started.
                Settings.Apply();
                Scenes.RegisterAll(debug);
                var shell = new Shell(Console.Out);
                shell.Start(scene);
                Console.Out.Write(Shell.Show());
                string line;
                // Commands are read until stdin ends (ReadLine gives null) or Execute returns
                // false.
                while ((line = Console.ReadLine()) != null)
                {
                    if (!shell.Execute(line))
                    {
                        break;
                    }
                }
            }, GameThreadStack);
            thread.Start();
            thread.Join();
            return 0;
        }
    }

    /// <summary>The settings NURIE_SERVER, NURIE_DATA, NURIE_ASSETS (environment) with defaults that work from a clean checkout.</summary>
    public static class Settings
    {
        public const string DefaultServer = "http://127.0.0.1:8765";

        /// <summary>Fills in unset settings (./.nurie/data, ./.nurie/assets) and runs with the invariant culture.</summary>
        public static void Apply()
        {
            Default("NURIE_SERVER", DefaultServer);
            Default("NURIE_DATA", Path.GetFullPath(Path.Combine(".nurie", "data")));
            Default("NURIE_ASSETS", Path.GetFullPath(Path.Combine(".nurie", "assets")));
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("NURIE_DATA"));
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("NURIE_ASSETS"));
            // The two DefaultThread properties cover threads made later; setting CurrentCulture
            // and CurrentUICulture also switches the calling thread, which here is the game thread
            // already running.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        static void Default(string name, string value)
        {
            // A variable that already holds text is kept as given, even a relative path; only a
            // missing or empty one gets the default.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(name)))
            {
                Environment.SetEnvironmentVariable(name, value);
            }
        }
    }
}
