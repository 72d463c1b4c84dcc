/*
 * Boots the game through TestGame and checks the start menu: which managers wake, what a new
 * profile unlocks, which menu reopens after each game mode, and that only the open menu takes
 * input. It also checks that button states and profile values written by LocalSave come back when
 * the game boots again on the same save folder. Menus are read through the MenuManager's
 * CurrentMenu and buttons are found by GameObject name, so renaming scene objects breaks these
 * tests.
 */
using System.IO;
using System.Linq;
using Example;
using SeldeVik;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class StartMenuTests
    {
        /// <summary>
        /// The MenuManager is looked up on each access, so this returns the menu open at the moment
        /// of the call, not the one open at boot.
        /// </summary>
        private static Menu OpenMenu => GameObject.Find("MenuManager").GetComponent<MenuManager>().CurrentMenu;

        private static Button MenuButton(string name) => GameObject.Find(name).GetComponent<Button>();

        [Fact]
        public void BootWakesTheManagersLoadsANewProfileAndOpensTheMenu()
        {
            TestGame.Boot();

            Assert.Equal(Scenes.MainMenu, Host.ActiveScene);
            // Each singleton is tested with Unity's object truth conversion, which is false for a
            // null or destroyed object.
            Assert.True(GameManager._instance && HUDController._instance && MusicManager._instance && ADManager._instance
                && BratazoManager._instance && GPGHelper._instance && SpinManager._instance);
            Assert.True(GPGHelper._instance._isConnected);
            var profile = GameManager._playerProfile;
            // A new profile unlocks only trial 0; Range(1, 35) yields trials 1 through 35, and
            // each must still be locked with _isLocked 1.
            Assert.Equal(0, profile.GetTrial(0)._isLocked);
            Assert.All(Enumerable.Range(1, 35), i => Assert.Equal(1, profile.GetTrial(i)._isLocked));
            Assert.Equal("Restart", HUDController._instance._RestartButtonText.text);
            Assert.Equal("Leaderboard", HUDController._instance._LBButtonText.text);
            // Collects the kind entry of every recorded event, so the checks below can look for
            // particular events and count them.
            var kinds = BratazoEngine.instance.events.Select(e => (string)e.dict["kind"]).ToList();
            Assert.Contains("appActivated", kinds);
            Assert.Contains("menuLoaded", kinds);
            // A new start shows the main menu, and the menu is announced once.
            Assert.Equal("MainMenu", OpenMenu.name);
            Assert.True(OpenMenu.IsOpen);
            // Single with an expected value counts only the matching entries, so other kinds don't
            // matter but a second menuLoaded fails.
            Assert.Single(kinds, "menuLoaded");
            TestGame.NoErrors();
        }

        [Fact]
        public void TheMenuReopensOnThePreviousModesMenu()
        {
            TestGame.Boot();
            var gm = GameManager._instance;
            // Sets the mode being left, the trial index and the extra flag, then switches to mode
            // 0 and loads the main menu. The two frames let the scene load and the menu open
            // before its name is read; "none" means no menu is open.
            string Back(GameManager.EGameMode mode, int trial = 0, bool extra = false)
            {
                gm.SetGameMode((int)mode);
                gm.trialindex = trial;
                gm._extraMenu = extra;
                gm.SetGameMode(0);
                gm.LoadLevel(Scenes.MainMenu);
                Host.Frame();
                Host.Frame();
                return OpenMenu.IsOpen ? OpenMenu.name : "none";
            }

            // The extra flag wins over Star mode, and reopening clears it.
            Assert.Equal("ExtraMenu", Back(GameManager.EGameMode.Star, extra: true));
            Assert.False(gm._extraMenu);
            Assert.Equal("MainMenu", Back(GameManager.EGameMode.Adventure));
            Assert.Equal("MainMenu", Back(GameManager.EGameMode.Tutorial));
            Assert.Equal("StarMenu", Back(GameManager.EGameMode.Star));
            Assert.Equal("StarMenu", Back(GameManager.EGameMode.Moon));
            Assert.Equal("SurvivalMenu", Back(GameManager.EGameMode.Survival));
            // Trial indices pick the menu: 8 gives the first, 17 the second, 18 and 26 the third,
            // and 27 the fourth. The boundaries tested are therefore between 17 and 18 and between
            // 26 and 27.
            Assert.Equal("TrialMenu1", Back(GameManager.EGameMode.Trial, 8));
            Assert.Equal("TrialMenu2", Back(GameManager.EGameMode.Trial, 17));
            Assert.Equal("TrialMenu3", Back(GameManager.EGameMode.Trial, 18));
            Assert.Equal("TrialMenu3", Back(GameManager.EGameMode.Trial, 26));
            Assert.Equal("TrialMenu4", Back(GameManager.EGameMode.Trial, 27));
            TestGame.NoErrors();
        }

        [Fact]
        public void OnlyTheOpenMenuTakesInput()
        {
            TestGame.Boot();
            var trials = GameObject.Find("TrialMenu1").GetComponent<CanvasGroup>();
            // Before opening, the trial menu's canvas group neither takes interaction nor blocks
            // raycasts. Session.Do returns non-null for a failed command, so clicking a trial
            // fails here.
            Assert.False(trials.interactable || trials.blocksRaycasts);
            Assert.NotNull(Session.Do("click trial 0"));

            TestGame.Do("open TrialMenu1");

            Assert.False(GameObject.Find("MainMenu").GetComponent<Menu>().IsOpen);
            Assert.True(trials.interactable && trials.blocksRaycasts);
            Assert.False(GameObject.Find("MainMenu").GetComponent<CanvasGroup>().interactable);
            // With MainMenu closed, its tutorial button can't be clicked, and an unknown menu name
            // is reported as a failure rather than ignored.
            Assert.NotNull(Session.Do("click tutorial"));
            Assert.NotNull(Session.Do("open NoSuchMenu"));
        }

        [Fact]
        public void ButtonsShowWhatTheSaveFileUnlocks()
        {
            string dir = TestGame.Boot();
            var profile = GameManager._playerProfile;
            // Unlocks trials 0 to 3 with 3, 2, 1 and 0 stars, which map to the gold, silver,
            // bronze and attempted sprites checked below.
            for (int i = 0; i < 4; i++) { profile.GetTrial(i)._isLocked = 0; profile.GetTrial(i)._numStars = 3 - i; }
            profile.GetSetPlayerData.worldscompleted = 2;
            profile.GetSetPlayerData.survivalunlocked = 1;
            profile.LocalSave();

            // Booting again on the same folder loads the saved profile, so the buttons are built
            // from the file rather than from the object in memory.
            TestGame.Boot(dir);

            string[] sprites = { "TrialGold", "TrialSilver", "TrialBronze", "TrialAttempted" };
            for (int i = 0; i < 4; i++)
            {
                var b = MenuButton("Trial" + (i + 1));
                Assert.True(b.interactable);
                // An unlocked button shows its one-based number, so trial index 0 shows "1"; the
                // locked Trial5 shows empty text.
                Assert.Equal((i + 1).ToString(), b.GetComponentInChildren<Text>().text);
                Assert.Equal(sprites[i], b.GetComponent<Image>().sprite.name);
            }
            Assert.False(MenuButton("Trial5").interactable);
            Assert.Equal(string.Empty, MenuButton("Trial5").GetComponentInChildren<Text>().text);
            // With two worlds completed, the third world's button is unlocked and animated. Moon
            // stays locked at two completed worlds and unlocks at seven, as the second boot shows.
            Assert.True(MenuButton("World3").interactable && MenuButton("World3").GetComponent<Animation>().enabled);
            Assert.False(MenuButton("Moon").interactable);
            Assert.True(MenuButton("Challenges").interactable);
            Assert.True(MenuButton("Survival").interactable);

            // This profile is the one loaded by the previous boot.
            GameManager._playerProfile.GetSetPlayerData.worldscompleted = 7;
            GameManager._playerProfile.LocalSave();
            TestGame.Boot(dir);
            Assert.True(MenuButton("Moon").interactable);
            TestGame.NoErrors();
        }

        [Fact]
        public void WhatLocalSaveWritesIsThereAfterTheNextBoot()
        {
            string dir = TestGame.Boot();
            var profile = GameManager._playerProfile;
            // Submitting trial 0's score3 value must record it as the highest score with 3 stars
            // and unlock trial 1 but not trial 2.
            profile.SubmitTrialData(profile.GetTrial(0)._score3, 0);
            profile.GetSetPlayerData.numpickups = 12;
            profile.GetSetPlayerData.enemieskilled = 3;
            profile.GetSetPlayerData.tutorialcomplete = 1;
            // Advancing host time by two seconds before saving must bring timeplayed to at least
            // 2, so playtime follows host time.
            Host.Advance(2f);
            profile.LocalSave();
            float played = profile.GetSetPlayerData.timeplayed;
            Assert.True(played >= 2f);
            // The save is profile.json in the save folder and carries a _playerData key.
            Assert.Contains("\"_playerData\"", File.ReadAllText(Path.Combine(dir, "profile.json")));

            TestGame.Boot(dir);

            var loaded = GameManager._playerProfile;
            Assert.Equal(loaded.GetTrial(0)._score3, loaded.GetTrial(0)._highestscore);
            Assert.Equal(3, loaded.GetTrial(0)._numStars);
            Assert.Equal(0, loaded.GetTrial(1)._isLocked);
            Assert.Equal(1, loaded.GetTrial(2)._isLocked);
            Assert.Equal(12, loaded.GetSetPlayerData.numpickups);
            Assert.Equal(3, loaded.GetSetPlayerData.enemieskilled);
            Assert.Equal(1, loaded.GetSetPlayerData.tutorialcomplete);
            // The check uses >= because the reboot frames can add time before the value is read.
            Assert.True(loaded.GetSetPlayerData.timeplayed >= played);
            // The second boot finds an existing profile, so appActivated reports firstRun as "No".
            Assert.Equal("No", BratazoEngine.instance.events.First(e => (string)e.dict["kind"] == "appActivated").dict["firstRun"]);
        }
    }
}
