/*
 * Checks the ad, share, achievement and analytics paths by driving the game and then reading what
 * each service recorded: events in BratazoEngine.instance.events, the last ad placement, reported
 * achievement progress and Facebook posts. Ad outcomes are set through
 * Advertisement.ResultToReport or Advertisement.Reset before the command that shows the ad.
 * Survival and HurtTo set up a survival game at its last health point by touching a grumpy cloud
 * again and again. The last tests call the asset helpers directly: path matching on AssetNode,
 * cache names from package file hashes, and fetches served by a local HTTP listener.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Example;
using Facebook.Unity;
using GooglePlayGames.BasicApi;
using SeldeVik;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Game.Tests
{
    /// <summary>Ads, share, achievements and the analytics SDK, through their stand-ins.</summary>
    public class ServiceTests
    {
        /// <summary>
        /// The dictionaries of every recorded event of one kind, in recorded order.
        /// </summary>
        private static List<Dictionary<string, object>> Sent(string kind) =>
            BratazoEngine.instance.events.Select(e => e.dict).Where(d => (string)d["kind"] == kind).ToList();

        private static List<string> Kinds => BratazoEngine.instance.events.Select(e => (string)e.dict["kind"]).ToList();

        /// <summary>Loads the menu as the HUD's Menu button does; returns whether an interstitial started.</summary>
        private static bool MenuLoadShowsAd()
        {
            int before = Sent("videoStarted").Count;
            GameManager._instance.LoadLevel(Scenes.MainMenu);
            // One frame lets the load and any ad start before the count is taken again.
            Host.Frame();
            return Sent("videoStarted").Count > before;
        }

        [Fact]
        public void InterstitialFollowsTheLimitOfPlays()
        {
            TestGame.Boot();
            // Counts menu loads, up to 6, until one of them starts an ad.
            int loads = 1;
            while (loads < 6 && !MenuLoadShowsAd()) loads++;

            // Two or three loads are counted, the next one shows the ad.
            Assert.InRange(loads, 3, 4);
            // The interstitial plays the "video" placement, and its start and finish events carry
            // the reason Interstitial, once each.
            Assert.Equal("video", Advertisement.LastPlacementShown);
            Assert.Equal("Interstitial", Sent("videoStarted").Single()["reason"]);
            var finished = Sent("videoFinished").Single();
            Assert.Equal(("Finished", "Interstitial"), (finished["status"], finished["reason"]));
            // The next two loads show no ad, so the count of loads starts over after an ad.
            Assert.False(MenuLoadShowsAd());
            Assert.False(MenuLoadShowsAd());
            TestGame.NoErrors();
        }

        [Fact]
        public void DeathsReachingTheirLimitBringTheAdAtTheNextLoadAndResetBothCounts()
        {
            TestGame.Boot();
            Assert.False(MenuLoadShowsAd());
            // A trial game over counts one death whatever it assigns; the limit is 4 or 5.
            for (int i = 0; i < 5; i++) ADManager._instance.bDeathsExceeded = false;

            // After five deaths the next load shows the ad and the two after it show none, so both
            // counts have been reset.
            Assert.True(MenuLoadShowsAd());
            Assert.False(MenuLoadShowsAd());
            Assert.False(MenuLoadShowsAd());
        }

        [Fact]
        public void NoAdReadyShowsNothing()
        {
            TestGame.Boot();
            // With no ad ready after Reset, the load starts no video, logs the failure and records
            // no placement or finished event.
            Advertisement.Reset();
            for (int i = 0; i < 5; i++) ADManager._instance.bDeathsExceeded = false;

            Assert.False(MenuLoadShowsAd());
            Assert.Contains("[Log] Ads Failed", UnityEngine.Debug.Lines);
            Assert.Null(Advertisement.LastPlacementShown);
            Assert.Empty(Sent("videoFinished"));
        }

        /// <summary>Touches of a grumpy cloud beside the star until its health is down to that.</summary>
        private static void HurtTo(int health)
        {
            // Uses a grumpy cloud already around the star, or else spawns one 3 units along x from
            // Arena.Spot.
            var cloud = Arena.Around<GrumpyCloudBehaviour>().FirstOrDefault()
                ?? Arena.Near<GrumpyCloudBehaviour>(Arena.Spawn("GrumpyCloudLOD", Arena.Spot + new Vector3(3f, 0f, 0f)));
            // Touches the cloud and then advances 1.2 s, repeating while health is above the
            // target.
            while (HUDController._instance.GetSetHealthIndex > health) { Arena.Touch(cloud); Host.Advance(1.2f); }
        }

        /// <summary>A survival run, the star down to its last health: the mode offers the health ad.</summary>
        private static GameManager Survival()
        {
            Arena.Unlocked();
            TestGame.Do("open SurvivalMenu", "click survival");
            // No watch-ad button is offered before launch.
            Assert.Null(Scenes.Find("watchad"));
            TestGame.Do("tap", "wait 1.1");
            // The star is parked at Arena.Spot, beside where HurtTo spawns its cloud.
            Arena.Park(Arena.Spot);
            HurtTo(1);
            return GameManager._instance;
        }

        [Fact]
        public void AWatchedAdFillsTheHealthOnceARound()
        {
            var gm = Survival();
            // The ad first asks for confirmation with time stopped; yes plays it and time resumes.
            TestGame.Do("click watchad");
            Assert.Equal(0f, Time.timeScale);
            TestGame.Do("click yes");

            Assert.Equal(1f, Time.timeScale);
            // Health is refilled to the full 8, and the finished event carries the survival reward
            // reason.
            Assert.Equal(8, HUDController._instance.GetSetHealthIndex);
            var finished = Sent("videoFinished").Single();
            Assert.Equal(("Finished", "Rewarded_MaxHealth_SurvivalMode"), (finished["status"], finished["reason"]));
            // Hurt down to 1 again, the star is still alive, but the watch-ad button is gone for
            // the rest of this game.
            HurtTo(1);
            Assert.Equal(StarController.EStarState.Launched, gm.getPlayerController.GetSetState);
            Assert.NotNull(Session.Do("click watchad"));

            // A new survival game offers the button again.
            Survival();
            TestGame.Do("click watchad");
            TestGame.NoErrors();
        }

        [Fact]
        public void ASkippedOrFailedHealthAdGivesNothing()
        {
            // Each result starts a fresh survival game; the finished status is reported, health is
            // not refilled, and the last hit kills.
            foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed })
            {
                var gm = Survival();
                Advertisement.ResultToReport = result;
                TestGame.Do("click watchad", "click yes");

                Assert.Equal(result.ToString(), Sent("videoFinished").Single()["status"]);
                HurtTo(0);
                Assert.Equal(StarController.EStarState.Death, gm.getPlayerController.GetSetState);
            }
        }

        [Fact]
        public void AdSpinWaitsForTheCooldownAddsASavedFreeSpinAndStartsTheCooldownAgain()
        {
            string dir = TestGame.Boot();
            // Index 19 of _starData holds the free-spin count here; 4 is saved and the game
            // rebooted, so the count comes from disk.
            GameManager._playerProfile.GetSetPlayerData._starData[19] = 4;
            GameManager._playerProfile.LocalSave();
            TestGame.Boot(dir);
            // Right after boot the cooldown is running and the ad spin shows nothing.
            TestGame.Do("click adspin");
            Assert.Null(Advertisement.LastPlacementShown);

            // Past the 300 s cooldown the rewarded placement plays, and the spin count rises to 5
            // in memory and on disk.
            TestGame.Do("wait 300.5", "click adspin");
            Assert.Equal("rewardedVideo", Advertisement.LastPlacementShown);
            Assert.Equal(5, GameManager._playerProfile.GetSetPlayerData._starData[19]);
            var saved = JsonUtility.FromJson<PlayerProfile>(File.ReadAllText(Path.Combine(dir, "profile.json")));
            Assert.Equal(5, saved._playerData._starData[19]);
            var spin = Sent("spin").Single();
            Assert.Equal(("freespin", "5"), (spin["prize"], spin["numspins"]));
            Assert.Equal("Finished", Sent("videoFinished").Single()["status"]);
            // The cooldown starts again at 300, and a click straight away starts no second video.
            Assert.Equal(300, ADManager._instance.GetTimeTillAD());
            TestGame.Do("click adspin");
            Assert.Single(Sent("videoStarted"));
            TestGame.NoErrors();
        }

        [Fact]
        public void ASkippedOrFailedSpinAdGivesNothing()
        {
            TestGame.Boot();
            foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed })
            {
                Advertisement.ResultToReport = result;
                // Each result waits out the cooldown first so the ad can play.
                TestGame.Do("wait 300.5", "click adspin");
                Assert.Equal(result.ToString(), Sent("videoFinished").Last()["status"]);
            }

            // Neither result adds a spin, and the cooldown is restarted as it is after a finished
            // ad.
            Assert.Equal(0, GameManager._playerProfile.GetSetPlayerData._starData[19]);
            Assert.Empty(Sent("spin"));
            Assert.Equal(300, ADManager._instance.GetTimeTillAD());
        }

        [Fact]
        public void TheCooldownEndsForIsADWatchableASecondBeforeBCanWatch()
        {
            TestGame.Boot();
            var ad = ADManager._instance;
            // Awake at time 0 set the end of the cooldown to 300 s.
            Host.Advance(300.5f);
            // After 300.5 s IsADWatchable is true and GetTimeTillAD is 0, while bCanWatch turns
            // true only within the next second.
            Assert.True(ad.IsADWatchable());
            Assert.False(ad.bCanWatch);
            Assert.Equal(0, ad.GetTimeTillAD());

            Host.Advance(1f);
            Assert.True(ad.bCanWatch);
        }

        [Fact]
        public void ShareInitsLogsInPostsAndReportsClickThenShare()
        {
            TestGame.Boot();
            // Share initializes and logs in, posts the game's link and records shareClicked at
            // once.
            TestGame.Do("share");
            Assert.True(FB.IsInitialized && FB.IsLoggedIn);
            Assert.Equal(new System.Uri("https://example.org/game"), FB.Posts.Single()["link"]);
            Assert.Equal("shareClicked", Kinds.Last());

            // A tenth of a second later shared follows shareClicked, with the reference "session".
            TestGame.Do("wait 0.1");
            Assert.Equal(new[] { "shareClicked", "shared" }, Kinds.Skip(Kinds.IndexOf("shareClicked")));
            Assert.Equal("session", Sent("shared").Single()["reference"]);

            // Campaigns are blocked in play and let through again in the menu.
            Assert.Equal(0, BratazoEngine.instance.allowedPriority);
            // tutorialcomplete is set so that Escape opens the pause menu, whose menu button
            // leaves the trial.
            GameManager._playerProfile.GetSetPlayerData.tutorialcomplete = 1;
            TestGame.Do("open TrialMenu1", "click trial 0");
            Assert.Equal(100, BratazoEngine.instance.allowedPriority);
            TestGame.Do("key Escape", "click menu");
            Assert.Equal(0, BratazoEngine.instance.allowedPriority);
            TestGame.NoErrors();
        }

        /// <summary>Launches the star and swipes it up through the trial's pickups to the gate.</summary>
        private static void WinTrial() => TestGame.Do("tap", "wait 2", "press 500 300", "release 500 600", "wait 10");

        [Fact]
        public void AnalyticsEventsCarryTheirKeys()
        {
            TestGame.Boot();
            TestGame.Do("open TrialMenu1", "click trial 0");
            // A KEntity pickup placed before the win is reported as a bratazoPickups count of 1.
            Level.Pickup("KEntity", new Vector3(0f, 52f, 0f));
            WinTrial();
            TestGame.Do("click menu", "wait 0.1", "open MainMenu", "click tutorial", "tap", "wait 2");
            // Straight to the artefact: its pickup ends the tutorial.
            GameManager._instance.getPlayer.transform.position = GameObject.Find("Artefact").transform.position;
            Host.Advance(0.2f);

            // Keys of the latest event of a kind, in the order the dictionary enumerates them, so
            // the assertions also check key order.
            string[] Keys(string kind) => Sent(kind).Last().Keys.ToArray();
            Assert.Equal(new[] { "kind", "trigger", "firstRun" }, Keys("appActivated"));
            Assert.Equal(new[] { "kind", "overallPlayTime", "currency" }, Keys("menuLoaded"));
            Assert.Equal(new[] { "kind" }, Keys("gameStarted"));
            Assert.Equal(new[] { "kind" }, Keys("bratazoPickup"));
            Assert.Equal(new[] { "kind", "achievementName", "overallPlayTime" }, Keys("gameAchievement"));
            Assert.Equal(new[] { "kind", "gametype", "status", "firstTime", "score", "oldHighScore", "newTotalKills", "oldTotalKills",
                "newTotalPickups", "oldTotalPickups", "areaReached", "worldNum", "bratazoPickups", "waves", "oldWaves", "finaleTime",
                "challengeID", "medal" }, Keys("gameFinished"));
            Assert.Equal(1, Sent("gameFinished").Single()["bratazoPickups"]);
            Assert.Equal(new[] { "kind" }, Keys("tutorialStarted"));
            Assert.Equal(new[] { "kind", "status", "firstTime" }, Keys("tutorialFinished"));
            TestGame.NoErrors();
        }

        [Fact]
        public void CollectorAndDestroyerAreReportedFromTheirThresholds()
        {
            TestGame.Boot();
            var data = GameManager._playerProfile.GetSetPlayerData;
            // Pickups start TrialScene.Pickups short of 99999, so this win ends at 99999 and only
            // the next win's pickups cross the collector's threshold; kills start at 1000.
            data.numpickups = 99999 - TrialScene.Pickups;
            data.enemieskilled = 1000;
            TestGame.Do("open TrialMenu1", "click trial 0");
            WinTrial();

            // While signed in, each achievement is reported once to Social and once as a
            // gameAchievement event, Rookie Challenger first.
            Assert.Equal(new[] { "ACHIEVEMENT_ID_ROOKIE_CHALLENGER", "ACHIEVEMENT_ID_DESTROYER" }, Social.ReportedProgress.Select(p => p.id));
            Assert.Equal(new[] { "Rookie Challenger!", "Destroyer!" }, Sent("gameAchievement").Select(d => d["achievementName"]));

            // Signed out: the next pickups reach the collector's threshold, reported but not earned.
            Social.ResetForHost();
            TestGame.Do("click restart");
            WinTrial();
            Assert.Contains(("ACHIEVEMENT_ID_COLLECTOR", 100.0), Social.ReportedProgress);
            // While signed out the collector is reported but adds no gameAchievement event, so the
            // count stays at 2.
            Assert.Equal(2, Sent("gameAchievement").Count);
        }

        [Fact]
        public void StatusIsSuccessOnlyForPositiveStatuses()
        {
            // Success passes; InternalError, NotAuthorized and the undefined value 0 fail.
            Assert.True(CommonTypesUtil.StatusIsSuccess(ResponseStatus.Success));
            Assert.False(CommonTypesUtil.StatusIsSuccess(ResponseStatus.InternalError));
            Assert.False(CommonTypesUtil.StatusIsSuccess(ResponseStatus.NotAuthorized));
            Assert.False(CommonTypesUtil.StatusIsSuccess((ResponseStatus)0));
        }

        private static AssetNode Node(string name, params AssetNode[] children) =>
            new AssetNode { name = name, children = children.ToList() };

        [Fact]
        public void AssetNodesAreFoundByNamesAndWildcards()
        {
            var root = Node("root", Node("ui", Node("button", Node("image")), Node("label")), Node("sound"));

            // find returns matches keyed by their full path, and an exact path gives one key.
            Assert.Equal(new[] { "root/ui/button" }, root.find("root/ui/button").Keys);
            // "*" matches one level of children, while "**" matches descendants at every depth
            // below.
            Assert.Equal(new[] { "root/sound", "root/ui" }, root.find("root/*").Keys.OrderBy(k => k));
            Assert.Equal(new[] { "root/sound", "root/ui", "root/ui/button", "root/ui/button/image", "root/ui/label" },
                root.find("root/**").Keys.OrderBy(k => k));
            // A leading "*" matches the root itself.
            Assert.Equal(new[] { "root/ui/button/image" }, root.find("*/**/image").Keys);
            // findUnique returns the node only when exactly one node matches, and null for several
            // matches or none.
            Assert.Equal("label", root.findUnique("root/ui/label").name);
            Assert.Null(root.findUnique("root/*"));
            Assert.Null(root.findUnique("root/nothing"));
        }

        [Fact]
        public void PackageAssetsGetCacheNamesFromTheirFiles()
        {
            var package = new Package { packageId = "p1", location = "http://127.0.0.1/p1" };
            package.packageFiles.Add(new PackageFile { name = "img/a.png", md5 = "0a1b" });
            package.packageFiles.Add(new PackageFile { name = "img/b.png", md5 = "2c3d" });

            // The url joins the package location and the file name, and the cache file ends with
            // that file's md5.
            Asset a = AssetCache.getAsset("img/a.png", package);
            Assert.Equal("http://127.0.0.1/p1/img/a.png", a.url);
            Assert.EndsWith("0a1b", a.cacheFile);
            // An AssetNode whose source names the same file gets the same cache file, a different
            // file gets another, and a name not in the package gets none.
            Assert.Equal(a.cacheFile, AssetCache.getAsset(new AssetNode { source = "img/a.png" }, package).cacheFile);
            Assert.NotEqual(a.cacheFile, AssetCache.getAsset("img/b.png", package).cacheFile);
            Assert.Null(AssetCache.getAsset("img/c.png", package).cacheFile);
        }

        [Fact]
        public void Getasset1FetchesAbsoluteUrlsAndRelativeOnesUnderTheDefaultLocation()
        {
            // Binding port 0 makes the system pick a free port; the listener is stopped at once so
            // HttpListener can take that port.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string root = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            using var server = new HttpListener();
            server.Prefixes.Add(root);
            server.Start();
            // Background loop that answers every request with "served " and its path, so each
            // result shows which URL was fetched.
            Task.Run(() =>
            {
                while (true)
                {
                    var c = server.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes("served " + c.Request.Url.AbsolutePath);
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
            });
            var got = new List<object>();
            // Relative names are resolved under root/assets from here on.
            AssetCache.setDefaultLocation(root + "assets");

            AssetCache.getAsset1(root + "abs/a.txt", r => { got.Add(r.data); return null; });
            AssetCache.getAsset1("rel/b.txt", r => { got.Add(r.data); return null; });

            // The results are checked right after the calls with no wait, so both callbacks must
            // have run by then: the absolute URL is fetched as given and the relative one under
            // /assets.
            Assert.Equal(new object[] { "served /abs/a.txt", "served /assets/rel/b.txt" }, got);
        }
    }
}
