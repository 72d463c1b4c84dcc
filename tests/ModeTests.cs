/*
 * Plays whole runs of a star world, the moon and survival, and checks their outcomes in three
 * places: the list of text snapshots TestGame.Play returns, which the tests index in order, the
 * events BratazoEngine records, and the profile saved to disk. Expected text is built from the
 * current language's strings, so it follows whichever language is loaded. Each test boots first,
 * since the game's state is static, and a reboot on the same folder shows what the saved profile
 * unlocks.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using SeldeVik;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>A star world, the moon and survival played to their end by the example's sessions.</summary>
    public class ModeTests
    {
        private static Language L => LanguageManager._currLanguage;

        /// <summary>
        /// Single fails when there is no gameFinished event or more than one, so each run must
        /// finish exactly once.
        /// </summary>
        private static Dictionary<string, object> Finished() =>
            BratazoEngine.instance.events.Select(e => e.dict).Single(d => (string)d["kind"] == "gameFinished");

        /// <summary>
        /// Reads profile.json back from the boot folder, so the assertions check what was written
        /// to disk, not the live profile.
        /// </summary>
        private static PlayerData Saved(string dir) =>
            JsonUtility.FromJson<PlayerProfile>(File.ReadAllText(Path.Combine(dir, "profile.json")))._playerData;

        private static bool Open(string button) => GameObject.Find(button).GetComponent<Button>().interactable;

        [Fact]
        public void AWorldPlayedToItsTeleporterIsWonSavedAndOpensChallengesAndTheNextWorld()
        {
            string dir = TestGame.Boot();
            var shows = TestGame.Play("world", until: "click menu");

            Assert.Contains("room complete", shows[1]);
            // Four areas completed, with area 5 reached at the end.
            Assert.Equal(4, BratazoEngine.instance.events.Count(e => (string)e.dict["kind"] == "worldAreaCompleted"));
            var done = Finished();
            Assert.Equal(("star", "finished", 5, 1, 116, 0), (done["gametype"], done["status"], done["areaReached"], done["worldNum"], done["score"], done["oldHighScore"]));
            Assert.Contains("GameOverMessage: " + L.WorldComplete, shows[2]);
            // The breakdown sums to the total: 40 + 40 + 37 = 117.
            Assert.Contains("Breakdown: " + L.points + "40 / " + L.HealthBonus + "40 / " + L.TimeBonus + "37", shows[2]);
            Assert.Contains("Total: " + L.TotalPoints + "117", shows[2]);
            Assert.Contains("Newhighscore: " + L.NewHighscore, shows[2]);
            Assert.Contains("Win", MusicManager._instance._audio.Played.Select(c => c.name));
            Assert.Equal((1, 116), (Saved(dir).worldscompleted, Saved(dir).worldhighscores[0]));

            // Next plays world 2.
            TestGame.Do("click next");
            Assert.Equal(Scenes.World, Host.ActiveScene);
            Assert.Equal(1, GameManager._instance.worldindex);
            Assert.NotNull(GameObject.Find("SkyLayer1(Clone)"));
            Assert.False(GameManager._instance._activeGameMode.GetGameOverState);

            // A reboot on the same folder: the saved progress opens Challenges and World2 but not
            // World3.
            TestGame.Boot(dir);
            Assert.True(Open("Challenges") && Open("World2"));
            Assert.False(Open("World3"));
            TestGame.NoErrors();
        }

        [Fact]
        public void AWorldWhoseTimeRunsOutIsLostWithRestartAndMenuOnly()
        {
            string dir = TestGame.Boot();
            // 185 s after the launch with no further input lets the world's clock run out.
            TestGame.Do("open StarMenu", "click world 0", "tap", "wait 185");

            string results = Example.Session.Show();
            Assert.Contains("TimeOut: " + L.OutOfTime + " / " + L.TryAgain, results);
            Assert.Contains("next: disabled", results);
            Assert.Equal(("star", "timeout"), (Finished()["gametype"], Finished()["status"]));
            // Only the music and the lose clip were played, with no win clip.
            Assert.Equal(new[] { "Music", "Lose" }, MusicManager._instance._audio.Played.Select(c => c.name));
            Assert.Equal(0, Saved(dir).worldscompleted);
            Assert.NotNull(Scenes.Find("restart"));
            TestGame.NoErrors();
        }

        [Fact]
        public void TheMoonBeatenWinsTheFinaleOnceAndUnlocksSurvival()
        {
            string dir = TestGame.BootSaved("unlocked");
            var shows = TestGame.Play("moon");

            Assert.Contains("boss health bar: 120, the moon: Idle at (0.0, 30.0)", shows[0]);
            Assert.Contains("the moon: Dying", shows[5]);
            var done = Finished();
            Assert.Equal(("moon", "finished", true), (done["gametype"], done["status"], done["firstTime"]));
            // The finale time must fall between 80 and 100 s.
            Assert.InRange((float)done["finaleTime"], 80f, 100f);
            Assert.Contains("GameOverMessage: " + L.congrats + " / " + L.FinaleComplete, shows[6]);
            Assert.Contains("Currency: 200", shows[6]);
            Assert.Contains("next: disabled", shows[6]);
            // Survival is saved as unlocked, and its button is interactable on the last screen.
            Assert.Equal(1, Saved(dir).survivalunlocked);
            Assert.Contains("Survival 'Survival' sprite=none interactable", shows[7]);
            TestGame.NoErrors();
        }

        [Fact]
        public void SurvivalKeepsTheScoreThroughItsWavesOffersTheHealthAdAndRecordsTheWaveReached()
        {
            string dir = Arena.Unlocked();
            var shows = TestGame.Play("survival");

            Assert.Contains("Waves: x1", shows[0]);
            // The teleporter ends wave 1: the countdown, the controls off.
            Assert.Contains("ArcadeEndText: 5", shows[1]);
            Assert.Contains("swipe off", shows[1]);
            Assert.Contains("score: 20", shows[1]);
            // Wave 2: its banner, full health and time, the score kept.
            Assert.Contains("WaveNum: " + L.Wave + "2!  / " + L.Health, shows[2]);
            // Wave 2 restores health to 8 and time to 120 but keeps the score of 20.
            Assert.Contains("score: 20  time: 120  health: 8", shows[2]);
            Assert.Contains("Waves: x2", shows[2]);
            Assert.Contains("health: 1", shows[3]);
            Assert.Contains("watch an ad for health: offered", shows[3]);

            var done = Finished();
            // Died in wave 2 with 40 points; oldWaves 0 means no earlier record, hence both
            // new-record lines.
            Assert.Equal(("survival", "died", 40, 2, 0), (done["gametype"], done["status"], done["score"], done["waves"], done["oldWaves"]));
            Assert.Contains("GameOverMessage: " + L.Destroyed, shows[4]);
            Assert.Contains("Breakdown: " + L.WavesSurvived + 2 + L.Waves, shows[4]);
            Assert.Contains("Newhighscore: " + L.NewHighscore, shows[4]);
            Assert.Contains("Newhighwave: " + L.NewWaveRecord, shows[4]);
            Assert.Contains("next: disabled", shows[4]);
            Assert.Equal((2, 40), (Saved(dir).survivalwaves, Saved(dir).survivalhighscore));
            // Restart: a new run from wave 1 and score 0.
            Assert.Contains("score: 0  time: 120  health: 8", shows[5]);
            Assert.Contains("Waves: x1", shows[5]);
            TestGame.NoErrors();
        }
    }
}
