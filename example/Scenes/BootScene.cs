using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Scene 0: the managers that live for the whole run and the HUD canvas with its layout.</summary>
    public static class BootScene
    {
        public static void Build()
        {
            // ADManager and BratazoManager keep no object of their own across scenes: they ride on the
            // GameManager's, which is kept.
            var gm = Make.Go("GameManager", null, typeof(GameManager), typeof(GameModeTrial), typeof(GameModeTutorial),
                typeof(GameModeStar), typeof(GameModeMoon), typeof(GameModeSurvival), typeof(ADManager), typeof(BratazoManager));
            // Each mode's time allowed, as the inspector sets it: a world, the finale, a survival wave.
            Prefabs.Set(gm.GetComponent<GameModeStar>(), "_timeAllowed", 180f);
            Prefabs.Set(gm.GetComponent<GameModeMoon>(), "_timeAllowed", 300f);
            Prefabs.Set(gm.GetComponent<GameModeSurvival>(), "_timeAllowed", 120f);
            BuildHud();
            Make.Go("LanguageManager", null, typeof(LanguageManager));
            var music = Make.Go("MusicManager", null, typeof(AudioSource), typeof(MusicManager)).GetComponent<MusicManager>();
            music._audio = music.GetComponent<AudioSource>();
            music._audio.clip = Make.Clip("Music");
            music._winClip = Make.Clip("Win");
            music._loseClip = Make.Clip("Lose");
            Make.Go("GPGHelper", null, typeof(GPGHelper));
            Make.Go("SpinManager", null, typeof(SpinManager));
        }

        /// <summary>
        /// Read each time a handler runs, so the buttons below reach whichever HUDController is the
        /// instance when pressed, not the one seen while building.
        /// </summary>
        private static HUDController Hud => HUDController._instance;

        private static void BuildHud()
        {
            var canvas = Make.Ui("HUDCanvas", null, typeof(HUDController));
            var hud = canvas.GetComponent<HUDController>();
            Transform c = Make.Ui("HUDContainer", canvas.transform).transform;
            hud.HUDContainer = c;

            var pause = Make.Ui("PauseMenu", c).transform;
            // The game mode is looked up at the press, so Restart goes to whichever mode is active
            // then.
            Scenes.Click("restart", Make.Button("Restart", pause, () => GameManager._instance._activeGameMode.Restart()));
            Scenes.Click("menu", Make.Button("Menu", pause, ToMenu));

            Scenes.Click("watchad", Make.Button("WatchAD", c, () => Hud.EnableWatchADPrompt()));
            var prompt = Make.Ui("WatchAdPrompt", c).transform;
            hud._WatchAdText = Make.Text("Text", prompt);
            var yes = Make.Button("Yes", prompt, () => Hud.WatchRewardedADHealth());
            var no = Make.Button("No", prompt, () => Hud.DisableWatchADPrompt());
            Scenes.Click("yes", yes);
            Scenes.Click("no", no);
            // Each button's label is expected as a child named Text. Without one, Find returns
            // null and this line throws.
            hud._WatchAdTextY = yes.transform.Find("Text").GetComponent<Text>();
            hud._WatchAdTextN = no.transform.Find("Text").GetComponent<Text>();

            Make.Button("LeftButton", c, null, typeof(ButtonHold));
            Make.Button("RightButton", c, null, typeof(ButtonHold));
            Make.Ui("HoldButton", c, typeof(ButtonSwipe));

            var health = Make.Ui("Health", c, typeof(Animation)).transform;
            // Nine segments, Segment0 to Segment8, in the order the array holds them.
            hud._healthSegments = new GameObject[9];
            for (int i = 0; i < 9; i++) hud._healthSegments[i] = Make.Ui("Segment" + i, health, typeof(Image));

            Make.Text("Score", Make.Ui("ScoreBar", c, typeof(Animation)).transform);
            Make.Text("Waves", c);
            hud._timeText = Make.Text("Text", Make.Ui("Time", c, typeof(Animation)).transform);
            Make.Text("ArcadeEndText", c);
            Make.Ui("ComboText", c, typeof(Text), typeof(Animation));
            Make.Text("HighscoreText", Make.Text("Highscore", c).transform);
            var targets = Make.Ui("TrialTargetScores", c).transform;
            Make.Text("Bronze", targets); Make.Text("Silver", targets); Make.Text("Gold", targets);
            Make.Text("RoomComplete", c);
            Make.Text("SpawnMessage", c);
            Make.Text("WaveNum", c);
            var gates = Make.Ui("Gates", c).transform;
            // Five gates, Gate0 to Gate4. Session.Show counts the active ones, so it reports 0 to
            // 5.
            for (int i = 0; i < 5; i++) Make.Ui("Gate" + i, gates, typeof(Image));
            Make.Text("FPS", c);
            hud._objectiveText = Make.Text("Objective", c);
            hud._BossHealthBar = Make.Ui("BossHealthBar", c, typeof(Slider));
            hud._BossHealthBar.GetComponent<Slider>().maxValue = 120; // the boss's full health
            hud._artefactMessage = Make.Text("ArtefactMessage", c).gameObject;
            hud._teleportMessage = Make.Text("TeleportMessage", c).gameObject;

            var over = Make.Ui("GameOverMenu", c).transform;
            foreach (var n in new[] { "GameOverMessage", "Breakdown", "Total", "Newhighscore", "Newhighwave", "TimeOut", "Death", "Currency" })
                Make.Text(n, over);
            var restart = Make.Button("Restart", over, () => GameManager._instance._activeGameMode.Restart());
            hud._NextButton = Make.Button("Next", over, Next);
            var menu = Make.Button("Menu", over, ToMenu);
            hud._LBButton = Make.Button("Leaderboard", over, () => Hud.ShowLeaderboard());
            Scenes.Click("restart", restart);
            Scenes.Click("next", hud._NextButton);
            Scenes.Click("menu", menu);
            Scenes.Click("leaderboard", hud._LBButton);
            hud._RestartButtonText = restart.transform.Find("Text").GetComponent<Text>();
            hud._NextButtonText = hud._NextButton.transform.Find("Text").GetComponent<Text>();
            hud._MenuButtonText = menu.transform.Find("Text").GetComponent<Text>();
            hud._LBButtonText = hud._LBButton.transform.Find("Text").GetComponent<Text>();
            hud._coinImage = Make.Ui("Coin", over, typeof(Image));
            hud._unlocks = Make.Text("Unlocks", over).gameObject;
            hud._unlock2 = Make.Text("Unlocks2", over).gameObject;
            hud.bmedal = Make.Ui("BronzeMedal", over, typeof(Image));
            hud.smedal = Make.Ui("SilverMedal", over, typeof(Image));
            hud.gmedal = Make.Ui("GoldMedal", over, typeof(Image));
            // Channels run from 0 to 1, not 0 to 255: bronze 0.8, 0.5, 0.2 is about 204, 128, 51.
            hud._bronzeColor = new Color(0.8f, 0.5f, 0.2f);
            hud._silverColor = new Color(0.75f, 0.75f, 0.75f);
            hud._goldColor = new Color(1f, 0.84f, 0f);

            hud._timepointer = Make.Ui("TimePointer", c);
            hud._downPointer = Make.Ui("DownPointer", c);
            hud._shootpointer = Make.Ui("ShootPointer", c);
            hud._Steerpointers = Make.Ui("SteerPointers", c);
            hud._chargepointer = Make.Ui("ChargePointer", c);
            // The five hint pointers start hidden.
            foreach (var p in new[] { hud._timepointer, hud._downPointer, hud._shootpointer, hud._Steerpointers, hud._chargepointer }) p.SetActive(false);

            hud._tutorialMask = Make.Ui("TutorialMask", c);
            hud._MaskHelp = Make.Text("Help", hud._tutorialMask.transform);
            // Continue both hides the mask and calls ResetTimeScale. It reads the mask through Hud
            // when pressed.
            var cont = Make.Button("Continue", hud._tutorialMask.transform, () => { Hud._tutorialMask.SetActive(false); Hud.ResetTimeScale(); });
            hud._continue = cont.transform.Find("Text").GetComponent<Text>();
            Scenes.Click("continue", cont);
            // Hidden only after its text and button are made under it.
            hud._tutorialMask.SetActive(false);
            hud.DebugLogger = Make.Text("DebugLogger", c);
        }

        /// <summary>The results panel's Next: the next trial, or in Star mode the next world, chosen
        /// here as the menu's world buttons choose theirs.</summary>
        private static void Next()
        {
            var gm = GameManager._instance;
            if (gm._eCurrentGameMode == GameManager.EGameMode.Star)
            {
                // The index is raised before NextWorld runs, as a world button in the menu sets
                // worldindex before its scene loads.
                gm.worldindex++;
                gm._activeGameMode.NextWorld();
            }
            else gm._activeGameMode.NextTrial();
        }

        /// <summary>Back to the menu, as the tutorial's exit does.</summary>
        private static void ToMenu()
        {
            var gm = GameManager._instance;
            // Reset runs first, on the mode active now, before SetGameMode is given 0.
            gm._activeGameMode.Reset();
            gm.SetGameMode(0);
            // Scene 2 is the menu scene.
            gm.LoadLevel(2);
        }
    }
}
