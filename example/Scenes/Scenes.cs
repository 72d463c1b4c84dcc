using System;
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using GooglePlayGames;
using SeldeVik;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The host's build settings: scene builders by build index (Unity scenes are not written; these
    /// stand for them), the prefabs by path, and the buttons each scene wires.
    /// </summary>
    public static class Scenes
    {
        public const int Boot = 0, MainMenu = 2, Tutorial = 3, FirstTrial = 4, World = 40, Moon = 41;

        private static readonly List<(string name, Button button)> _buttons = new List<(string, Button)>();

        /// <summary>Clears every engine and service state, then registers the scenes and prefabs.</summary>
        public static void Setup(string saveDir, int seed = 1)
        {
            Host.Reset();
            BratazoEngine.Reset();
            Social.ResetForHost();
            FB.Reset();
            PlayGamesPlatform.LeaderboardsShown.Clear();
            Advertisement.Reset();
            typeof(LanguageManager).GetField("OnLanguageChanged", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            UnityEngine.Random.InitState(seed);
            Directory.CreateDirectory(saveDir);
            Host.PersistentDataPath = saveDir;
            _buttons.Clear();

            Host.RegisterScene(Boot, "Boot", BootScene.Build);
            Host.RegisterScene(MainMenu, "MainMenu", MenuScene.Build);
            Host.RegisterScene(Tutorial, "Tutorial", TutorialScene.Build);
            for (int i = 0; i < 36; i++)
            {
                int trial = i;
                Host.RegisterScene(FirstTrial + i, "Trial" + (i + 1), () => TrialScene.Build(trial));
            }
            Host.RegisterScene(World, "World", WorldScene.Build);
            Host.RegisterScene(Moon, "Moon", MoonScene.Build);
            Prefabs.Register();
        }

        /// <summary>Records a button that `click NAME` presses.</summary>
        public static void Click(string name, Button button) => _buttons.Add((name, button));

        /// <summary>The live button of that name that a player could press now, or null.</summary>
        public static Button Find(string name)
        {
            _buttons.RemoveAll(b => b.button == null);
            foreach (var (n, b) in _buttons)
                if (n == name && b.gameObject.activeInHierarchy && Pressable(b)) return b;
            return null;
        }

        /// <summary>Enabled, interactable and not inside a menu that blocks input.</summary>
        public static bool Pressable(Button b)
        {
            if (!b.enabled || !b.interactable) return false;
            for (Transform t = b.transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && !g.interactable) return false;
            }
            return true;
        }

        /// <summary>Presses a button as a player would; false when there is none that can be pressed.</summary>
        public static bool Press(string name)
        {
            var b = Find(name);
            if (b == null) return false;
            b.onClick.Invoke();
            return true;
        }
    }
}
