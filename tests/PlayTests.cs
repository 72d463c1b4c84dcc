/*
 * Plays trials and the tutorial end to end by passing text commands such as open, click, tap,
 * wait, press, release, steer and key to TestGame.Do, or by stepping Host frames. Then it checks
 * HUD texts, the profile saved to disk, analytics events, reported achievement progress and the
 * music clips played. The static helpers read singletons such as GameManager._instance and
 * HUDController._instance, so they only work after TestGame.Boot and a scene load. Several tests
 * replay the Win command list, and SavedTrials boots twice so that edited trial data is saved and
 * reloaded before play starts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using SeldeVik;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Playing a trial and the tutorial through the host's scenes, as the sessions in example/sessions do.</summary>
    public class PlayTests
    {
        /// <summary>Trial 0 won: a charged swipe up through the twelve pickups to the gate.</summary>
        public static readonly string[] Win = { "open TrialMenu1", "click trial 0", "tap", "wait 1.5", "press 540 900", "wait 0.3", "release 540 1300", "wait 6" };

        private static Language L => LanguageManager._currLanguage;
        private static GameManager Gm => GameManager._instance;
        private static HUDController Hud => HUDController._instance;
        /// <summary>
        /// Finds a HUD child by its path and reads its Text; a wrong path leaves Find returning
        /// null, and the chained call then throws and fails the test.
        /// </summary>
        private static string Text(string path) => Hud.HUDContainer.Find(path).GetComponent<Text>().text;
        private static bool Shown(string path) => Hud.HUDContainer.Find(path).gameObject.activeInHierarchy;
        private static StarController Star => Gm.getPlayerController;
        private static Vector3 Velocity => Star.GetComponent<Rigidbody>().velocity;
        /// <summary>
        /// The hold button being shown in the hierarchy is taken as the swipe control being
        /// available.
        /// </summary>
        private static bool Swipe => Shown("HoldButton");
        /// <summary>
        /// Lists the status of every recorded analytics event of one kind, in recorded order; both
        /// casts expect the entries to be strings.
        /// </summary>
        private static List<string> Events(string kind) =>
            BratazoEngine.instance.events.Where(e => (string)e.dict["kind"] == kind).Select(e => (string)e.dict["status"]).ToList();

        /// <summary>
        /// Reads profile.json from the boot directory, so the assertions check what was written to
        /// disk, not the profile in memory.
        /// </summary>
        private static PlayerProfile Saved(string dir) => JsonUtility.FromJson<PlayerProfile>(File.ReadAllText(Path.Combine(dir, "profile.json")));

        [Fact]
        public void TrialWinScoresSavesTheMedalAndShowsTheResults()
        {
            string dir = TestGame.Boot();
            TestGame.Do(Win);

            // After the win the score bar shows 120, the combo text ends with the chain of 12, and
            // time runs at a quarter speed.
            Assert.Equal("120", Text("ScoreBar/Score"));
            Assert.EndsWith(" x12", Text("ComboText"));
            Assert.Equal(0.25f, Time.timeScale);
            // The saved data gives trial 0 a best of 226 and one star, unlocks trial 1 (_isLocked
            // 0) and leaves trial 2 locked.
            var trial = Saved(dir)._trials;
            Assert.Equal(226, trial[0]._highestscore);
            Assert.Equal(1, trial[0]._numStars);
            Assert.Equal(0, trial[1]._isLocked);
            Assert.Equal(1, trial[2]._isLocked);
            Assert.True(Shown("GameOverMenu"));
            Assert.Equal(L.ChallengeComplete, Text("GameOverMenu/GameOverMessage"));
            // The breakdown lists the bronze medal, the 120 points and a time bonus of 107, and
            // 120 + 107 gives the 227 total.
            Assert.Equal(L.ObtainedBronze + "\n" + L.points + "120\n" + L.TimeBonus + "107", Text("GameOverMenu/Breakdown"));
            Assert.Equal(L.TotalPoints + "227", Text("GameOverMenu/Total"));
            Assert.Equal(L.NewHighscore, Text("GameOverMenu/Newhighscore"));
            // ReportedProgress holds pairs of achievement id and percent.
            Assert.Contains(("ACHIEVEMENT_ID_ROOKIE_CHALLENGER", 100.0), Social.ReportedProgress);
            Assert.Equal(new[] { "finished" }, Events("gameFinished"));
            // Only two clips are played, the level music and then the win clip.
            Assert.Equal(new[] { "Music", "Win" }, MusicManager._instance._audio.Played.Select(c => c.name));
            TestGame.NoErrors();
        }

        [Fact]
        public void TrialTimeoutShowsOutOfTimeDisablesNextAndCountsADeath()
        {
            TestGame.Boot();
            // After 24 s the 30-second timer shows 7, and 12 more seconds run it out.
            TestGame.Do("open TrialMenu1", "click trial 0", "tap", "wait 24");
            Assert.Equal("7", Text("Time/Text"));
            TestGame.Do("wait 12");

            Assert.Equal(L.OutOfTime + "\n" + L.TryAgain, Text("GameOverMenu/TimeOut"));
            Assert.True(Shown("GameOverMenu"));
            // A timeout with no medal turns Next off: the button is not interactable and no
            // clickable "next" exists in the scene.
            Assert.False(Hud._NextButton.interactable);
            Assert.Null(Scenes.Find("next"));
            // Reads ADManager's private death count by reflection; this single game over makes it
            // 1.
            Assert.Equal(1, typeof(ADManager).GetField("_deaths", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ADManager._instance));
            Assert.Equal(new[] { "timeout" }, Events("gameFinished"));
            Assert.Equal(new[] { "Music", "Lose" }, MusicManager._instance._audio.Played.Select(c => c.name));
        }

        [Fact]
        public void TrialDeathOneHitShowsTheDestroyedPanel()
        {
            TestGame.Boot();
            // The star comes to rest after 12 s and is then swiped to the left; 5 s later one hit
            // has taken its health index to 0.
            TestGame.Do("open TrialMenu1", "click trial 0", "tap", "wait 12", "press 540 960", "release 240 960", "wait 5");

            Assert.Equal(0, Hud.GetSetHealthIndex);
            Assert.Equal(StarController.EStarState.Death, Star.GetSetState);
            Assert.Equal(L.Destroyed + "\n" + L.TryAgain, Text("GameOverMenu/Death"));
            Assert.True(Shown("GameOverMenu"));
            Assert.Equal(new[] { "died" }, Events("gameFinished"));
        }

        [Fact]
        public void ResultsButtonsRestartNextAndMenu()
        {
            TestGame.Boot();
            TestGame.Do(Win);
            // Restart reloads the same trial scene and sets the timer back to 30, with the saved
            // best of 226 shown as the high score.
            TestGame.Do("click restart");

            Assert.Equal(Scenes.FirstTrial, Host.ActiveScene);
            Assert.Equal(StarController.EStarState.Idle, Star.GetSetState);
            Assert.Equal(0f, Gm._activeGameMode.getcurrentscore);
            Assert.Equal(0, Gm._activeGameMode.getnumpickups);
            Assert.Equal("0", Text("ScoreBar/Score"));
            Assert.Equal("30", Text("Time/Text"));
            Assert.Equal("226", Text("Highscore/HighscoreText"));
            Assert.False(Shown("GameOverMenu"));
            // Time scale is back at 1, which matters because the win left it at 0.25.
            Assert.Equal(1f, Time.timeScale);

            // Timed out, but the medal keeps Next on: the next trial with its own data.
            TestGame.Do("tap", "wait 36", "click next");
            // Each new game needs its own tap to launch, and the 36 s wait lets it time out; Next
            // then loads the following scene, where trial index 1 shows its own bronze and gold
            // targets.
            Assert.Equal(Scenes.FirstTrial + 1, Host.ActiveScene);
            Assert.Equal(1, Gm.trialindex);
            Assert.Equal(L.Bronze + "170", Text("TrialTargetScores/Bronze"));
            Assert.Equal(L.Gold + "480", Text("TrialTargetScores/Gold"));

            // Menu returns to the main menu in Adventure mode with TrialMenu1 already open, and
            // trial 1's icon uses the bronze sprite.
            TestGame.Do("tap", "wait 36", "click menu", "wait 0.1");
            Assert.Equal(Scenes.MainMenu, Host.ActiveScene);
            Assert.Equal(GameManager.EGameMode.Adventure, Gm._eCurrentGameMode);
            Assert.True(GameObject.Find("TrialMenu1").GetComponent<Menu>().IsOpen);
            Assert.Equal(MenuScene.TrialBronze, GameObject.Find("Trial1").GetComponent<Image>().sprite);
            TestGame.NoErrors();
        }

        /// <summary>tutorial.txt's commands.</summary>
        public static readonly string[] Tutorial =
        {
            "open MainMenu", "click tutorial", "tap", "wait 1.5",
            "press 540 960", "release 540 700", "wait 1", "press 540 960", "release 540 700", "wait 4.5",
            "press 540 960", "release 540 700", "wait 0.2", "press 540 960", "release 540 700", "wait 4",
            "press 540 960", "release 540 700", "wait 2",
            "press 540 960", "wait 0.3", "release 540 1200", "wait 0.6", "press 540 960", "wait 0.3", "release 540 700", "wait 0.6",
            "press 540 960", "wait 0.3", "release 540 1200", "wait 0.6", "press 540 960", "wait 0.3", "release 540 700", "wait 0.6",
            "press 540 960", "wait 0.3", "release 540 1200", "press 540 960", "release 540 700", "wait 2",
            "steer 1", "wait 0.1", "steer 0",
            "press 540 960", "wait 1.1", "release 540 1400", "wait 3.5",
            "click continue", "wait 3",
            "press 540 960", "wait 0.3", "release 540 1300", "wait 3",
        };

        [Fact]
        public void TutorialRunsEveryStepInOrderAndNeverEndsOnDamage()
        {
            string dir = TestGame.Boot();
            var steps = new List<GameModeBase.ETUTORIALSTATE>();
            var health = new List<int>();
            bool masked = false;
            float end = 0f;
            foreach (var line in Tutorial)
            {
                // A wait line becomes whole frames at 60 per second (wait 1.5 gives 90), stepped
                // one at a time so every frame can be sampled; any other command runs once.
                int frames = line.StartsWith("wait") ? (int)System.Math.Round(float.Parse(line.Substring(5)) * 60) : 1;
                for (int i = 0; i < frames; i++)
                {
                    if (line.StartsWith("wait")) Host.Frame();
                    else TestGame.Do(line);
                    var mode = Gm._activeGameMode;
                    // Frames before the tutorial's game mode exists are skipped.
                    if (mode == null) continue;
                    // States and health indexes are recorded only when they change, so each list
                    // holds the order of distinct values.
                    if (steps.Count == 0 || steps[^1] != mode._eTutorialState) steps.Add(mode._eTutorialState);
                    if (health.Count == 0 || health[^1] != Hud.GetSetHealthIndex) health.Add(Hud.GetSetHealthIndex);
                    // On every sampled frame the game-over flag must be set exactly when the state
                    // is Finish, so no damage ends the tutorial early.
                    Assert.Equal(mode._eTutorialState == GameModeBase.ETUTORIALSTATE.Finish, mode.GetGameOverState);
                    // Keeps the time of the first game-over frame; the scene-change timing below
                    // is measured from it.
                    if (end == 0f && mode.GetGameOverState) end = Time.time;
                    // Set once any frame shows the tutorial mask at the Gate step with time
                    // stopped.
                    masked |= Hud._tutorialMask.activeSelf && Time.timeScale == 0f && mode._eTutorialState == GameModeBase.ETUTORIALSTATE.Gate;
                }
            }

            // The recorded states must equal every enum value in declaration order, so a skipped,
            // reordered or revisited step fails the test.
            Assert.Equal(System.Enum.GetValues<GameModeBase.ETUTORIALSTATE>(), steps);
            // Health starts full at 8, falls to 1 and is refilled to 8 once, with no other change.
            Assert.Equal(new[] { 8, 1, 8 }, health);
            Assert.True(masked);
            Assert.Equal(1, Saved(dir)._playerData.tutorialcomplete);
            Assert.Equal(new[] { "complete" }, Events("tutorialFinished"));
            while (Time.time < end + 3.4f) Host.Frame();
            // The tutorial scene is still active 3.4 s after the finish and the main menu is
            // active by 3.6 s.
            Assert.Equal(Scenes.Tutorial, Host.ActiveScene);
            while (Time.time < end + 3.6f) Host.Frame();
            Assert.Equal(Scenes.MainMenu, Host.ActiveScene);
            TestGame.NoErrors();
        }

        [Fact]
        public void EscapePausesTheGameAndItsMusicOnlyOnceTheTutorialIsComplete()
        {
            TestGame.Boot();
            // While the tutorial is incomplete, Escape in a trial neither pauses nor shows the
            // pause menu.
            TestGame.Do("open TrialMenu1", "click trial 0", "tap", "wait 1.5", "key Escape");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Shown("PauseMenu"));

            // What the tutorial's end sets.
            GameManager._playerProfile.GetSetPlayerData.tutorialcomplete = 1;
            var audio = MusicManager._instance._audio;
            Assert.True(audio.isPlaying);
            // With tutorialcomplete set in memory only, Escape sets time scale to 0, shows the
            // pause menu and stops the music; the star has not moved after 2 s.
            TestGame.Do("key Escape");
            Vector3 at = Star.transform.position;
            TestGame.Do("wait 2");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Shown("PauseMenu"));
            Assert.False(audio.isPlaying);
            Assert.Equal(at, Star.transform.position);

            // A second Escape resumes time and music, and the star moves again.
            TestGame.Do("key Escape", "wait 0.5");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Shown("PauseMenu"));
            Assert.True(audio.isPlaying);
            Assert.NotEqual(at, Star.transform.position);

            // Left through the pause menu, the next game is not paused: one Escape pauses it.
            TestGame.Do("key Escape", "click restart", "tap", "wait 1.5");
            // After the restart the music is playing, so the new game does not inherit the pause.
            Assert.True(audio.isPlaying);
            TestGame.Do("key Escape");
            Assert.True(Shown("PauseMenu"));
        }

        /// <summary>Boots on a save whose trials are set as given.</summary>
        private static void SavedTrials(System.Action<TrialData[]> set)
        {
            // The first boot creates the save directory; the edits are written with LocalSave, and
            // the second boot loads them from that directory.
            string dir = TestGame.Boot();
            set(GameManager._playerProfile._trials);
            GameManager._playerProfile.LocalSave();
            TestGame.Boot(dir);
        }

        [Fact]
        public void NextIsOfferedOnlyWhereTheNextTrialIsOpenAndTheLastGoldBringsSuperChallenger()
        {
            // Trial 6, open but never won: a win for 229 is a new highscore without a medal (bronze is 250).
            SavedTrials(t => t[5]._isLocked = 0);
            // The launch and charged swipe of Win without opening the menu, so it can be replayed
            // after a restart.
            string[] win = { "tap", "wait 1.5", "press 540 900", "wait 0.3", "release 540 1300", "wait 6" };
            TestGame.Do("open TrialMenu1", "click trial 5");
            TestGame.Do(win);
            Assert.Equal(L.TotalPoints + "229", Text("GameOverMenu/Total"));
            // With no medal the breakdown opens with the more-points-for-a-medal message.
            Assert.StartsWith(L.MorePointMedal, Text("GameOverMenu/Breakdown"));
            Assert.Equal(L.NewHighscore, Text("GameOverMenu/Newhighscore"));
            Assert.Null(Scenes.Find("next"));
            // Won again for no more: still no medal, so still no Next.
            TestGame.Do("click restart");
            TestGame.Do(win);
            // Winning again for the same 229 leaves the new-high-score text empty and trial 5 with
            // no stars.
            Assert.Equal(string.Empty, Text("GameOverMenu/Newhighscore"));
            Assert.Equal(0, GameManager._playerProfile.GetTrial(5)._numStars);
            Assert.Null(Scenes.Find("next"));

            // Every trial gold but the first, whose saved gold target is 200: this win makes them all gold.
            SavedTrials(t => { foreach (var x in t) { x._isLocked = 0; x._numStars = 3; } t[0]._numStars = 1; t[0]._score3 = 200; });
            // This win totals 227, above trial 0's saved gold target of 200, so every trial is now
            // gold.
            TestGame.Do(Win);
            Assert.True(GameManager._playerProfile.AreTrialsGold());
            Assert.Contains(("ACHIEVEMENT_ID_SUPER_CHALLENGER", 100.0), Social.ReportedProgress);
            // Next is offered here because trial 1 is open in the edited save.
            Assert.NotNull(Scenes.Find("next"));
            TestGame.NoErrors();
        }

        [Fact]
        public void ControlsShootAlongTheSwipeSteerStunAndDie()
        {
            TestGame.Boot();
            // No swipe or steering while the star waits on its launcher or flies its launch.
            TestGame.Do("open TrialMenu1", "click trial 0");
            // Before launch Session.Do gives a non-null result for press and steer, which is taken
            // here as the command being refused.
            Assert.NotNull(Session.Do("press 540 960"));
            Assert.NotNull(Session.Do("steer 1"));
            TestGame.Do("tap", "wait 0.5");
            // Half a second after the tap the star is still in its launch and has no swipe
            // control; it gets it once at rest, 12 s after the tap.
            Assert.False(Swipe);
            TestGame.Do("wait 11.5");
            Assert.True(Swipe);
            // Presses at screen centre (540, 960), holds for the given seconds, releases and
            // returns the change in velocity 0.05 s later.
            Vector3 Shot(float hold, string release)
            {
                TestGame.Do("press 540 960");
                if (hold > 0) TestGame.Do("wait " + hold);
                Vector3 before = Velocity;
                TestGame.Do(release, "wait 0.05");
                return Velocity - before;
            }
            // A 300-pixel release upward on the screen with no hold is a plain shot adding about
            // 11 to 12 units along -y and almost nothing along x.
            Vector3 flick = Shot(0, "release 540 660");
            Assert.False(Star._isChargedShot || Star._isSuperChargedShot);
            Assert.InRange(flick.y, -12f, -11f);
            Assert.InRange(flick.x, -0.1f, 0.1f);
            TestGame.Do("wait 3");
            // Held 0.3 s and released 300 pixels to the right, the shot is charged and adds 17 to
            // 18 units along +x.
            Vector3 charged = Shot(0.3f, "release 840 960");
            Assert.True(Star._isChargedShot);
            Assert.InRange(charged.x, 17f, 18f);
            TestGame.Do("wait 0.5");
            // Held 1.1 s, the shot sets both flags and adds 22.5 to 24 units along the swipe's
            // diagonal (-1, -1), within a cosine of 0.999.
            Vector3 super = Shot(1.1f, "release 240 660");
            Assert.True(Star._isSuperChargedShot && Star._isChargedShot);
            Assert.InRange(super.magnitude, 22.5f, 24f);
            Assert.InRange(Vector3.Dot(super.normalized, new Vector3(-1f, -1f, 0f).normalized), 0.999f, 1f);

            Vector3 heading = Velocity;
            TestGame.Do("steer 1", "wait 0.5", "steer 0");
            // Steering at 1 for 0.5 s turns the velocity clockwise: the z of the cross product of
            // the old and new heading must be below -1.
            Assert.True(Vector3.Cross(heading, Velocity).z < -1f);

            // The white cloud pushes back and stuns; the grumpy cloud's hit kills.
            TestGame.Boot();
            // From a fresh boot the star is at rest again, and the right swipe sends it into the
            // white cloud, which throws it back along -x and takes the swipe control away.
            TestGame.Do("open TrialMenu1", "click trial 0", "tap", "wait 12", "press 540 960", "release 840 960", "wait 1.5");
            Assert.False(Swipe);
            Assert.True(Velocity.x < -10f);
            // The swipe control is back 2.7 s after the hit, so the stun lasts between 1.5 and 2.7
            // s.
            TestGame.Do("wait 1.2");
            Assert.True(Swipe);
            TestGame.Do("wait 2");
            // Two seconds later the star is dead with zero velocity, and the swipe control stays
            // off after death.
            Assert.Equal(StarController.EStarState.Death, Star.GetSetState);
            Assert.Equal(Vector3.zero, Velocity);
            TestGame.Do("wait 5");
            Assert.False(Swipe);
        }

        [Fact]
        public void AStunAndAPauseEndWithTheirLevel()
        {
            TestGame.BootSaved("unlocked");
            // Restarted during a stun, the new star keeps its controls off until its launch.
            TestGame.Do("open TrialMenu1", "click trial 0", "tap", "wait 12", "press 540 960", "release 840 960", "wait 1.45");
            // 1.45 s after the white cloud's hit the stun is still on when the game is restarted.
            Assert.False(Swipe);
            TestGame.Do("key Escape", "click restart", "wait 1.5");
            // The new star has no swipe control before its tap and gets it only 12 s after
            // launching.
            Assert.False(Swipe);
            TestGame.Do("tap", "wait 12");
            Assert.True(Swipe);

            // Left for the menu during a stun: the menu's music plays and the stun's end finds no star.
            TestGame.Do("press 540 960", "release 840 960", "wait 1.45", "key Escape", "click menu", "wait 3");
            // The 3 s wait covers the end of the stun begun before leaving; the menu music plays
            // and no errors are logged.
            Assert.True(MusicManager._instance._audio.isPlaying);
            TestGame.NoErrors();
        }

        [Fact]
        public void HudShowsHealthTimerGatesCombosAndTheLeaderboard()
        {
            TestGame.Boot();
            TestGame.Do(Win);
            TestGame.Do("click leaderboard");
            // Exactly one leaderboard is shown, the first trial's.
            Assert.Equal(SSSResources.trialLBs[0], GooglePlayGames.PlayGamesPlatform.LeaderboardsShown.Single());
            Social.ResetForHost();
            TestGame.Do("click restart");
            // After Social.ResetForHost the restarted trial's leaderboard button is not
            // interactable.
            Assert.False(Hud._LBButton.interactable);

            // Counts the active children under Gates.
            int Icons() => Hud.HUDContainer.Find("Gates").Cast<Transform>().Count(g => g.gameObject.activeSelf);
            Animation Flash(string path) => Hud.HUDContainer.Find(path).GetComponent<Animation>();
            Assert.Equal("30", Text("Time/Text"));
            Assert.Equal(L.Silver + "270", Text("TrialTargetScores/Silver"));
            Assert.Equal(1, Icons());
            Assert.True(Hud._healthSegments[8].activeSelf);
            // UpdateHealthHUD(1) shows segment 1, hides segment 8 and plays the health flash; at 4
            // the flash stops.
            Hud.UpdateHealthHUD(1);
            Assert.True(Hud._healthSegments[1].activeSelf && !Hud._healthSegments[8].activeSelf && Flash("Health").isPlaying);
            Hud.UpdateHealthHUD(4);
            Assert.False(Flash("Health").isPlaying);
            // The timer flashes for (7, 0.2) and stops for (20, 0.7).
            Hud.UpdateTimerHUD(7f, 0.2f);
            Assert.True(Flash("Time").isPlaying);
            Hud.UpdateTimerHUD(20f, 0.7f);
            Assert.False(Flash("Time").isPlaying);
            Hud.UpdateGatesHUD(3);
            Assert.Equal(3, Icons());

            var mode = Gm._activeGameMode;
            // Sets the private chain by reflection and calls the private ComboScore, so combo
            // texts can be checked without playing the pickups.
            void Chain(int n)
            {
                typeof(GameModeBase).GetField("_pickupchain", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mode, n);
                typeof(GameModeBase).GetMethod("ComboScore", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mode, null);
            }
            Chain(12);
            // At 12 the word is any one of five, with the number appended straight after it.
            Assert.Contains(Text("ComboText"), new[] { L.COOL, L.NICE, L.CLASS, L.GOOD, L.SWEET }.Select(w => w + 12));
            // From 20 upward each threshold has its own word.
            foreach (var (n, word) in new[] { (20, L.GREAT), (25, L.AWESOME), (30, L.EXCELLENT), (35, L.SUPER), (40, L.PERFECT), (50, L.MAGNIFICENT), (60, L.ELITE), (70, L.UNREAL), (80, L.IMPOSSIBLE) })
            {
                Chain(n);
                Assert.Equal(word + n, Text("ComboText"));
            }
            // A chain of 9 leaves the previous text unchanged.
            Chain(9);
            Assert.Equal(L.IMPOSSIBLE + 80, Text("ComboText"));
            TestGame.NoErrors();
        }
    }
}
