using System.IO;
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
    }
}
