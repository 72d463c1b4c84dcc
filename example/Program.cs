using System;
using System.IO;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host: does the Unity player's part. Usage: Example SESSION [SAVE_DIR]; the save folder is
    /// SAVE_DIR, else $GAME_SAVE_DIR, else ./save.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- SESSION [SAVE_DIR]");
                return 2;
            }
            string save = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "save";
            Scenes.Setup(Path.GetFullPath(save));
            Host.Start();
            // The boot scene's first frame loads the menu; the next one starts it.
            Host.Frame();
            Host.Frame();
            Session.Run(File.ReadAllLines(args[0]));
            return 0;
        }
    }
}
