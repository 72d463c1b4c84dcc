using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Starts the game through the host's scenes, as the example does, in a fresh save folder.</summary>
    public static class TestGame
    {
        public static string Boot(string saveDir = null)
        {
            saveDir ??= Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
            Scenes.Setup(saveDir);
            Host.Start();
            Host.Frame();
            Host.Frame();
            return saveDir;
        }

        /// <summary>Runs session commands; each must run.</summary>
        public static void Do(params string[] lines)
        {
            foreach (var line in lines) Assert.Null(Session.Do(line));
        }

        public static void NoErrors() => Assert.Empty(Host.Errors);

        private static string Sessions([CallerFilePath] string here = "") => Path.Combine(Path.GetDirectoryName(here), "..", "example", "sessions");

        /// <summary>Boots on a copy of a save folder in example/sessions.</summary>
        public static string BootSaved(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(Sessions(), name, "profile.json"), Path.Combine(dir, "profile.json"));
            return Boot(dir);
        }

        /// <summary>Runs the commands of example/sessions/NAME.txt up to the line <paramref name="until"/>;
        /// returns what each `show` showed.</summary>
        public static List<string> Play(string name, string until = null)
        {
            var shows = new List<string>();
            foreach (var line in File.ReadAllLines(Path.Combine(Sessions(), name + ".txt")).Select(l => l.Trim()))
            {
                if (line == until) break;
                if (line == "show") shows.Add(Example.Session.Show());
                else if (line.Length > 0 && !line.StartsWith("#")) Do(line);
            }
            return shows;
        }
    }
}
