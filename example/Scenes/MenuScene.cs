using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Scene 2: the menus (opened through their animators) and the buttons that start each game.</summary>
    public static class MenuScene
    {
        /// <summary>The menus' animator controller: IsOpen true is "Open", false "Closed".</summary>
        public static readonly RuntimeAnimatorController MenuController =
            new RuntimeAnimatorController("MenuController", a => a.GetBool("IsOpen") ? "Open" : "Closed");

        /// <summary>
        /// Show reports a trial button's sprite by these names.
        /// </summary>
        public static readonly Sprite TrialGold = new Sprite { name = "TrialGold" }, TrialSilver = new Sprite { name = "TrialSilver" },
            TrialBronze = new Sprite { name = "TrialBronze" }, TrialAttempted = new Sprite { name = "TrialAttempted" }, TrialLocked = new Sprite { name = "TrialLocked" };

        public static void Build()
        {
            var canvas = Make.Ui("MenuCanvas", null).transform;
            var manager = Make.Go("MenuManager", null, typeof(MenuManager)).GetComponent<MenuManager>();
            var loader = Make.Go("MenuLoader", null, typeof(MenuLoader)).GetComponent<MenuLoader>();
            Menu main = Panel("MainMenu", canvas), star = Panel("StarMenu", canvas), survival = Panel("SurvivalMenu", canvas);
            Menu[] trials = { Panel("TrialMenu1", canvas), Panel("TrialMenu2", canvas), Panel("TrialMenu3", canvas), Panel("TrialMenu4", canvas) };
            // The main menu is the one current when the scene opens.
            manager.CurrentMenu = main;
            manager.StarMenu = star;
            manager.TrialMenu1 = trials[0]; manager.TrialMenu2 = trials[1]; manager.TrialMenu3 = trials[2]; manager.TrialMenu4 = trials[3];
            manager.SurvivalMenu = survival;
            manager.ExtraMenu = Panel("ExtraMenu", canvas);

            var gm = GameManager._instance;
            Scenes.Click("tutorial", Make.Button("Tutorial", main.transform, () => Play(GameManager.EGameMode.Tutorial, 3)));
            loader._challengesButton = Make.Button("Challenges", main.transform, () => manager.ShowMenu(trials[0]));
            // Built not interactable, like the world and survival buttons below.
            loader._challengesButton.interactable = false;
            Scenes.Click("challenges", loader._challengesButton);
            Scenes.Click("adspin", Make.Button("ADSpin", main.transform, () => ADManager._instance.CanWatchAD()));

            loader._buttons = new GameObject[36];
            for (int i = 0; i < 36; i++)
            {
                // A copy per pass: otherwise the lambda would capture the one loop variable and
                // every button would see 36.
                int n = i;
                // Nine trials a menu: i / 9 puts Trial1 to Trial9 on TrialMenu1 and Trial28 to
                // Trial36 on TrialMenu4. The scene is 4 + n, so Trial1 loads 4 and Trial36 loads
                // 39.
                var b = Make.Button("Trial" + (i + 1), trials[i / 9].transform, () => Play(GameManager.EGameMode.Trial, 4 + n));
                b.GetComponent<Image>().sprite = TrialLocked;
                loader._buttons[i] = b.gameObject;
                Scenes.Click("trial " + i, b);
            }

            loader._worldbuttons = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                int n = i;
                // Worlds 1 to 3 share scene 40 and differ only by worldindex, set before loading.
                // Moon loads 41.
                var b = i < 3
                    ? Make.Button("World" + (i + 1), star.transform, () => { GameManager._instance.worldindex = n; Play(GameManager.EGameMode.Star, 40); }, typeof(Animation))
                    : Make.Button("Moon", star.transform, () => Play(GameManager.EGameMode.Moon, 41), typeof(Animation));
                b.interactable = false;
                b.GetComponent<Animation>().enabled = false;
                loader._worldbuttons[i] = b.gameObject;
                Scenes.Click(i < 3 ? "world " + i : "moon", b);
            }

            // Survival uses scene 40, as the worlds do.
            var surv = Make.Button("Survival", survival.transform, () => Play(GameManager.EGameMode.Survival, 40), typeof(Animation));
            surv.interactable = false;
            surv.GetComponent<Animation>().enabled = false;
            loader._survivalButton = surv.gameObject;
            Scenes.Click("survival", surv);

            loader.TrialGold = TrialGold; loader.TrialSilver = TrialSilver; loader.TrialBronze = TrialBronze;
            loader.TrialAttempted = TrialAttempted; loader.TrialLocked = TrialLocked;
        }

        private static Menu Panel(string name, Transform canvas)
        {
            var go = Make.Ui(name, canvas, typeof(Animator), typeof(CanvasGroup), typeof(Menu));
            go.GetComponent<Animator>().runtimeAnimatorController = MenuController;
            return go.GetComponent<Menu>();
        }

        /// <summary>A menu button's OnClick: choose the mode, then load its scene.</summary>
        private static void Play(GameManager.EGameMode mode, int scene)
        {
            // The mode is set before the load is asked for.
            GameManager._instance.SetGameMode((int)mode);
            GameManager._instance.LoadLevel(scene);
        }
    }
}
