/*
 * Run feeds each input line to Do, which splits it into words and sends the first word to the Host
 * input calls (Advance, Tap, PointerDown/Up, KeyUp), to HUD buttons, to menus or to the registered
 * share function. Most actions end with Host.Frame so their effect takes hold before the next
 * command. A failed command comes back as a string that Run prints with its line number. Show
 * builds a text picture of the screen: only the open menu and its buttons when a MenuManager
 * exists, otherwise the mode, the HUD texts, the player, the boss and the results.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using SeldeVik;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Runs a play session, one command a line: what a player does with the screen and the keys, and
    /// `show` to print what the screen shows. Bad lines are reported and skipped.
    /// </summary>
    public static class Session
    {
        public static void Run(IEnumerable<string> lines)
        {
            // Blank and comment lines are counted too, so the reported number matches the line's
            // place in the input.
            int n = 0;
            foreach (string raw in lines)
            {
                n++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                string error = Do(line);
                if (error != null) Console.WriteLine("! line " + n + ": " + error);
            }
        }

        /// <summary>Runs one command; returns why it could not run, or null.</summary>
        public static string Do(string line)
        {
            // A null separator splits on any whitespace, and empty entries are dropped so runs of
            // spaces add no words; if Do is given an empty line, w[0] throws
            // IndexOutOfRangeException and comes back as bad arguments.
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Words after the command are rejoined with single spaces, so "click Play  Again"
            // looks for "Play Again".
            string arg = string.Join(" ", w.Skip(1));
            // Invariant culture makes "0.5" parse the same in every locale; a missing word throws
            // IndexOutOfRangeException, which the catch below turns into an error.
            float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
            try
            {
                switch (w[0])
                {
                    case "wait": Host.Advance(F(1)); return null;
                    case "tap": Host.Tap(); Host.Frame(); return null;
                    case "press": return Swipe(true, new Vector2(F(1), F(2)));
                    case "release": return Swipe(false, new Vector2(F(1), F(2)));
                    // The sign picks the side: below zero is left, above zero is right, zero
                    // releases.
                    case "steer": return Steer(int.Parse(w[1]));
                    case "key":
                        // Enum.Parse is case-sensitive and throws ArgumentException on an unknown
                        // key name.
                        Host.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                        Host.Frame();
                        return null;
                    case "open": return Open(arg);
                    case "click":
                        if (!Scenes.Press(arg)) return "no button '" + arg + "' that can be pressed now";
                        Host.Frame();
                        return null;
                    case "share":
                        var msg = new Dictionary<string, object>
                        {
                            { "link", "https://example.org/game" }, { "linkName", "Star" }, { "linkCaption", "Play with me" },
                            { "linkDescription", "A star flicked through the clouds" }, { "picture", "https://example.org/star.png" },
                            { "actionName", "Play" }, { "actionLink", "https://example.org/play" }, { "reference", "session" }
                        };
                        // The share function receives the whole message dictionary under the
                        // single key "shareMsg".
                        if (!BratazoEngine.instance.runFunction("share", new Dictionary<string, object> { { "shareMsg", msg } })) return "no share function registered";
                        return null;
                    case "show": Console.WriteLine(Show()); return null;
                    default: return "unknown command '" + w[0] + "'";
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                return "bad arguments: " + e.Message;
            }
        }

        private static Transform Hud => HUDController._instance.HUDContainer;

        private static string Swipe(bool down, Vector2 at)
        {
            var button = Hud.Find("HoldButton").gameObject;
            // Press and release both go to the HoldButton at the given screen point; a false
            // result from Host means the button could not take it.
            bool done = down ? Host.PointerDown(button, at) : Host.PointerUp(button, at);
            if (!done) return "the swipe button is not there to " + (down ? "press" : "release");
            Host.Frame();
            return null;
        }

        private static string Steer(int direction)
        {
            if (direction != 0)
            {
                var b = Hud.Find(direction < 0 ? "LeftButton" : "RightButton").GetComponent<Button>();
                // A press needs the button active in the hierarchy and enabled; the release branch
                // checks neither.
                if (!b.gameObject.activeInHierarchy || !b.enabled) return "the steering buttons are off";
                b.GetComponent<ButtonHold>().OnButtonDown(direction);
            }
            else
            {
                // One release through the left button's ButtonHold stands for both sides.
                Hud.Find("LeftButton").GetComponent<ButtonHold>().OnButtonUp(0);
            }
            Host.Frame();
            return null;
        }

        private static string Open(string name)
        {
            // A MenuManager object exists only where menus are shown, so its absence ends the
            // command.
            var holder = GameObject.Find("MenuManager");
            if (holder == null) return "no menu here";
            var manager = holder.GetComponent<MenuManager>();
            // GameObject.Find sees active objects only, so the menu must be active to be opened by
            // name.
            var menu = GameObject.Find(name)?.GetComponent<Menu>();
            if (menu == null) return "no menu '" + name + "'";
            manager.ShowMenu(menu);
            Host.Frame();
            return null;
        }

        private static string T(Transform t, string path)
        {
            var x = t.Find(path);
            // A missing or inactive text gives "", which callers read as not shown; newlines
            // become " / " so that "3\nTIME" prints as "3 / TIME" on one line.
            return x != null && x.gameObject.activeInHierarchy ? x.GetComponent<Text>().text.Replace("\n", " / ") : "";
        }

        /// <summary>
        /// A playing Animation on the HUD element is taken as the element flashing.
        /// </summary>
        private static string Flashing(string path) => Hud.Find(path).GetComponent<Animation>().isPlaying ? " (flashing)" : "";

        /// <summary>A point's x and y with one decimal.</summary>
        private static string XY(Vector3 v) => "(" + v.x.ToString("0.0", CultureInfo.InvariantCulture) + ", " + v.y.ToString("0.0", CultureInfo.InvariantCulture) + ")";

        /// <summary>The star's state, where it is and flies, and whether the swipe and steering controls are on.</summary>
        private static string Player(StarController p)
        {
            // Super-charged takes precedence over charged; steering is judged from the left button
            // alone.
            return p.GetSetState + " at " + XY(p.transform.position) + " moving " + XY(p.GetComponent<Rigidbody>().velocity)
                + (p._isSuperChargedShot ? " super-charged" : p._isChargedShot ? " charged" : "")
                + ", swipe " + (Hud.Find("HoldButton").gameObject.activeInHierarchy ? "on" : "off")
                + ", steering " + (Hud.Find("LeftButton").GetComponent<Button>().enabled ? "on" : "off");
        }

        /// <summary>What the screen shows now.</summary>
        public static string Show()
        {
            var gm = GameManager._instance;
            var sb = new StringBuilder();
            var menuManager = GameObject.Find("MenuManager");
            // With a MenuManager present, only the menu is described and the method returns before
            // any HUD lookup.
            if (menuManager != null)
            {
                var open = menuManager.GetComponent<MenuManager>().CurrentMenu;
                // The name is printed only for an open menu, yet the buttons of a current but
                // closed menu are still listed.
                sb.Append("menu: ").Append(open != null && open.IsOpen ? open.name : "none");
                if (open != null)
                    foreach (Transform child in open.transform)
                    {
                        var b = child.GetComponent<Button>();
                        // Children without a Button, such as titles or images, are skipped.
                        if (b == null) continue;
                        sb.Append("\n  ").Append(child.name).Append(" '").Append(child.Find("Text").GetComponent<Text>().text).Append("'")
                          .Append(" sprite=").Append(child.GetComponent<Image>().sprite?.name ?? "none")
                          .Append(Scenes.Pressable(b) ? " interactable" : " locked");
                    }
                return sb.ToString();
            }
            var mode = gm._activeGameMode;
            var player = gm.getPlayerController;
            var gates = Hud.Find("Gates");
            int shown = 0;
            // A gate counts when its icon under Gates is itself active, whatever its parents.
            foreach (Transform g in gates) if (g.gameObject.activeSelf) shown++;
            sb.Append("mode: ").Append(gm._eCurrentGameMode);
            if (gm._eCurrentGameMode == GameManager.EGameMode.Tutorial) sb.Append(" step: ").Append(mode._eTutorialState);
            if (Hud.Find("PauseMenu").gameObject.activeInHierarchy) sb.Append("  paused");
            if (Hud.Find("TutorialMask").gameObject.activeInHierarchy) sb.Append("  tutorial mask: ").Append(T(Hud, "TutorialMask/Help"));
            // A time scale of 0 reads "time stopped"; any other value but 1, say 0.5, reads "slow
            // motion x0.5".
            if (Time.timeScale != 1f) sb.Append(Time.timeScale == 0f ? "  time stopped" : "  slow motion x" + Time.timeScale.ToString(CultureInfo.InvariantCulture));
            // The targets line appears only while the Bronze target text is visible, which keeps
            // it out of modes that show no targets.
            sb.Append("\nscore: ").Append(T(Hud, "ScoreBar/Score")).Append("  time: ").Append(T(Hud, "Time/Text")).Append(Flashing("Time"))
              .Append("  health: ").Append(HUDController._instance.GetSetHealthIndex).Append(Flashing("Health")).Append("  gates: ").Append(shown)
              .Append(T(Hud, "TrialTargetScores/Bronze").Length == 0 ? "" : "\ntargets: " + T(Hud, "TrialTargetScores/Bronze") + "  " + T(Hud, "TrialTargetScores/Silver")
                  + "  " + T(Hud, "TrialTargetScores/Gold") + "  " + T(Hud, "Highscore") + " " + T(Hud, "Highscore/HighscoreText"))
              .Append("\nobjective: ").Append(T(Hud, "Objective")).Append("\ncombo: ").Append(T(Hud, "ComboText"))
              .Append("\nplayer: ").Append(player != null ? Player(player) : "none");
            if (Hud.Find("RoomComplete").gameObject.activeInHierarchy) sb.Append("\nroom complete");
            if (Hud.Find("WatchAD").gameObject.activeInHierarchy) sb.Append("\nwatch an ad for health: offered");
            if (Hud.Find("BossHealthBar").gameObject.activeInHierarchy) sb.Append("\nboss health bar: ").Append(Hud.Find("BossHealthBar").GetComponent<Slider>().value);
            // The boss is found through the object named "Moon", so it is reported only in a scene
            // that has one.
            var boss = GameObject.Find("Moon")?.GetComponent<BossBehaviour>();
            if (boss != null)
                sb.Append(", the moon: ").Append(boss._eCurrentBossState).Append(" at ").Append(XY(boss.transform.position));
            // Each of these labels is printed only while its text is visible and not empty.
            foreach (var n in new[] { "Waves", "WaveNum", "ArcadeEndText" })
                if (T(Hud, n).Length > 0) sb.Append("\n").Append(n).Append(": ").Append(T(Hud, n));
            var over = Hud.Find("GameOverMenu");
            if (over.gameObject.activeInHierarchy)
            {
                sb.Append("\nresults:");
                // Trimming spaces and slashes removes the " / " that T leaves for outer newlines,
                // so "\nDeath\n" prints as "Death" and a text of newlines alone is skipped.
                foreach (var n in new[] { "GameOverMessage", "TimeOut", "Death", "Breakdown", "Total", "Newhighscore", "Newhighwave", "Currency" })
                    if (T(over, n).Trim(' ', '/').Length > 0) sb.Append("\n  ").Append(n).Append(": ").Append(T(over, n).Trim(' ', '/'));
                sb.Append("\n  next: ").Append(Scenes.Pressable(over.Find("Next").GetComponent<Button>()) ? "enabled" : "disabled");
                sb.Append("  leaderboard: ").Append(Scenes.Pressable(over.Find("Leaderboard").GetComponent<Button>()) ? "enabled" : "disabled");
                // Only the most recent leaderboard the games service was asked to show is printed.
                if (GooglePlayGames.PlayGamesPlatform.LeaderboardsShown.Count > 0)
                    sb.Append("\n  leaderboard shown: ").Append(GooglePlayGames.PlayGamesPlatform.LeaderboardsShown.Last());
            }
            return sb.ToString();
        }
    }
}
