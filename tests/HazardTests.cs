using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>World 0 in Star mode, with the entities the scripts pool brought to a clear spot beside it.</summary>
    internal static class Arena
    {
        /// <summary>Far from the generated rooms, so nothing there comes within reach.</summary>
        public static readonly Vector3 Spot = new Vector3(300f, 0f, 0f);

        /// <summary>
        /// Shortcuts into the static singletons; they read whatever the last boot made, so use them
        /// only after a boot.
        /// </summary>
        public static GameObject Player => GameManager._instance.getPlayer;
        public static GameModeBase Mode => GameManager._instance._activeGameMode;
        public static Transform Hud => HUDController._instance.HUDContainer;
        /// <summary>
        /// The HUD's health index is 8 after Arena.Star, and each hit asserted in these tests takes
        /// one off.
        /// </summary>
        public static int Health => HUDController._instance.GetSetHealthIndex;
        /// <summary>
        /// Score is read as the HUD's text, so expected values are strings such as "10".
        /// </summary>
        public static string Score => Hud.Find("ScoreBar/Score").GetComponent<Text>().text;
        /// <summary>The swipe button and the steering buttons: off while the star is stunned.</summary>
        public static bool Controls => Hud.Find("HoldButton").gameObject.activeSelf && Hud.Find("LeftButton").GetComponent<Button>().enabled;

        /// <summary>Starts world 0, launches the star and parks it at the spot.</summary>
        public static void Star()
        {
            TestGame.Boot();
            TestGame.Do("open StarMenu", "click world 0", "tap", "wait 1.1");
            // Parked after the tap and the 1.1 s wait, so whatever speed the launch gave the star
            // is zeroed at Spot.
            Park(Spot);
            Host.Advance(1f);
            // Full health, which also shows that nothing at Spot hurt the star during the second
            // it sat there.
            Assert.Equal(8, Health);
        }

        /// <summary>Boots on a saved profile with the three worlds completed and survival unlocked.</summary>
        public static string Unlocked()
        {
            string dir = TestGame.Boot();
            // The flags are set on the loaded profile and saved into the boot's folder; booting
            // again on that folder makes the game read them back from the file.
            GameManager._playerProfile.GetSetPlayerData.worldscompleted = 3;
            GameManager._playerProfile.GetSetPlayerData.survivalunlocked = 1;
            GameManager._playerProfile.LocalSave();
            return TestGame.Boot(dir);
        }

        /// <summary>The moon, its boss idle until the star moves.</summary>
        public static BossBehaviour Moon()
        {
            Unlocked();
            TestGame.Do("open StarMenu", "click moon");
            return GameObject.Find("Moon").GetComponent<BossBehaviour>();
        }

        /// <summary>
        /// The stub slider clamps its value to 0..maxValue, so a hit that would take the bar below
        /// zero leaves 0, which ends the death test's loop that runs while the bar is above 0.
        /// </summary>
        public static float BossBar => Hud.Find("BossHealthBar").GetComponent<Slider>().value;

        /// <summary>Puts the star there at rest.</summary>
        public static void Park(Vector3 at)
        {
            Player.transform.position = at;
            // Zeroing the velocity keeps the star on the point through the frames that follow;
            // Touch with rest false skips this step.
            Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        /// <summary>An entity from the pool at a point; after a frame the camera's LOD level is on.</summary>
        public static GameObject Spawn(string name, Vector3 at)
        {
            var go = PoolManager._instance.GetObjectFromPool(name);
            go.transform.position = at;
            // The position is set before this frame, so the LOD choice is made at the new point.
            Host.Frame();
            return go;
        }

        /// <summary>The live scripts of that kind on colliders within 30 of the spot.</summary>
        public static T[] Around<T>() => Physics.OverlapSphere(Spot, 30f).Select(c => c.GetComponent<T>()).Where(t => t != null).ToArray();

        /// <summary>The entity's behaviour (its near LOD level).</summary>
        public static T Near<T>(GameObject entity) where T : Component => entity.GetComponentInChildren<T>(true);

        /// <summary>Moves the star off and back onto the thing, each for two frames (a fixed step at least),
        /// so that a contact starts.</summary>
        public static void Touch(Component thing, bool rest = true, float below = 0f)
        {
            // 50 below Spot is clear of everything the tests place around Spot, so going there
            // ends any contact the star already had.
            Player.transform.position = Spot + new Vector3(0f, -50f, 0f);
            Host.Advance(0.03f);
            // below shifts the target down: below 3 puts the star 3 under the thing's centre; with
            // rest false the star is moved without zeroing its velocity, so a shot just released
            // keeps its speed into the contact.
            var at = thing.transform.position + new Vector3(0f, -below, 0f);
            if (rest) Park(at);
            else Player.transform.position = at;
            Host.Advance(0.03f);
        }
    }

    public class HazardTests
    {
        [Fact]
        public void MoonBossChasesSendsAHunterThrowsRocksCruisesAndSweepsItsBeams()
        {
            var boss = Arena.Moon();
            // A second for the moon scene to settle; the bar shows the full 120 and the boss
            // waits, since the star has not launched.
            Host.Advance(1f);
            Assert.True(Arena.Hud.Find("BossHealthBar").gameObject.activeSelf);
            Assert.Equal(120f, Arena.BossBar);
            Assert.Equal(BossBehaviour.EBossState.Idle, boss._eCurrentBossState);

            // The launch wakes it: it chases the star and, on touching it, hurts it and sends out a hunter.
            TestGame.Do("tap");
            Assert.Equal(BossBehaviour.EBossState.Chase, boss._eCurrentBossState);
            // Stops at the first frame the boss leaves Chase; the 180-frame bound makes a boss
            // stuck in Chase fail the next assertion instead of looping forever.
            for (int i = 0; i < 180 && boss._eCurrentBossState == BossBehaviour.EBossState.Chase; i++) Host.Frame();
            Assert.Equal(BossBehaviour.EBossState.Projectile, boss._eCurrentBossState);
            // One hit from 8, while the bar stays at 120: the chase's touch hurts the star, not
            // the boss.
            Assert.Equal(7, Arena.Health);
            Assert.False(Arena.Controls);
            Assert.Equal(120f, Arena.BossBar);
            var hunter = GameObject.Find("HunterCloudLOD(Clone)");
            // The hunter appears on one of the boss's spawn points; Vector3 == allows a squared
            // gap below 1e-10.
            Assert.Contains(boss._hunterSpawns, s => s.position == hunter.transform.position);

            // Back at the scene's start and at rest, then 1.5 s for a rock to be thrown; a
            // positive dot product means the rock's velocity points toward the star.
            Arena.Park(MoonScene.Start);
            Host.Advance(1.5f);
            var rock = GameObject.Find("MoonRock(Clone)").GetComponent<Rigidbody>();
            Assert.True(Vector3.Dot(rock.velocity, Arena.Player.transform.position - rock.transform.position) > 0f);

            // A state is appended only when it differs from the last entry, so seen lists the
            // boss's phases in order, one entry per run of frames.
            var seen = new System.Collections.Generic.List<BossBehaviour.EBossState> { boss._eCurrentBossState };
            // At most 60 * 40 = 2400 frames, ending at the first Beam frame.
            for (int i = 0; i < 60 * 40 && boss._eCurrentBossState != BossBehaviour.EBossState.Beam; i++)
            {
                Host.Frame();
                if (seen[^1] != boss._eCurrentBossState) seen.Add(boss._eCurrentBossState);
            }
            Assert.Equal(new[] { BossBehaviour.EBossState.Projectile, BossBehaviour.EBossState.Chase, BossBehaviour.EBossState.Projectile,
                BossBehaviour.EBossState.Cruise, BossBehaviour.EBossState.Beam }, seen);
            Assert.True(boss._Beams.activeSelf && boss._Beamer.activeSelf);

            int health = Arena.Health;
            // Touch rests the star on the first beam and zeroes its velocity, so a speed above 5
            // afterwards can only come from the beam's knockback.
            Arena.Touch(boss._Beams.transform.GetChild(0));
            Assert.Equal(health - 1, Arena.Health);
            Assert.False(Arena.Controls);
            Assert.True(Arena.Player.GetComponent<Rigidbody>().velocity.magnitude > 5f);
            TestGame.NoErrors();
        }

        [Fact]
        public void MoonBossLosesOneOrThreeHealthPerHitThenDiesAndTheGameIsWon()
        {
            var boss = Arena.Moon();
            // Before the launch, resting 3 under the moon's centre, a plain touch costs it 1 (120
            // to 119) and swaps in the hit material.
            Arena.Touch(boss, below: 3f);
            Assert.Equal(119f, Arena.BossBar);
            Assert.Equal("MoonHit (Instance)", boss._MoonMesh.GetComponent<Renderer>().material.name);

            // Woken by the launch, it chases the star (kept out of reach) for 7 s, then throws rocks and
            // is open to shots.
            TestGame.Do("tap", "wait 1.1");
            // Kept 150 below the origin and at rest, so the chasing moon does not reach the star
            // during the 7 s.
            Arena.Park(new Vector3(0f, -150f, 0f));
            Host.Advance(7f);
            Assert.Equal(BossBehaviour.EBossState.Projectile, boss._eCurrentBossState);
            // A 500-pixel downward swipe held 0.4 s is a charged shot; moved without resting, it
            // keeps its speed into the moon and takes 3: 119 - 3 = 116.
            TestGame.Do("press 540 900", "wait 0.4", "release 540 1400");
            Arena.Touch(boss, rest: false, below: 3f);
            Assert.Equal(116f, Arena.BossBar);
            TestGame.Do("press 540 900", "wait 1.1", "release 540 1400");
            Arena.Touch(boss, rest: false, below: 3f);
            // A super-charged shot is a charged shot too: the charged flag wins.
            Assert.Equal(113f, Arena.BossBar);
            while (Arena.BossBar > 0f) Arena.Touch(boss, rest: false, below: 3f);
            // One frame more for the boss to enter Dying after its bar reaches 0.
            Host.Frame();
            Assert.Equal(BossBehaviour.EBossState.Dying, boss._eCurrentBossState);
            Assert.False(boss._Beams.activeSelf);
            // On the Untouchable layer the star can no longer be hit while the moon dies.
            Assert.Equal(Prefabs.Untouchable, Arena.Player.layer);

            // The moon shrinks away in 14.4 s (MoveTowards steps the scale vector 0.12 a second), then
            // the explosions go off a second apart.
            Host.Advance(16f);
            Assert.True(boss._Explosions1.activeSelf && boss._Explosions2.activeSelf && !boss._Explosions3.activeSelf);
            Assert.True(boss.gameObject.activeSelf);
            Host.Advance(2f);
            Assert.True(boss._Explosions3.activeSelf);
            // Dead, it wins the game, whose slow motion stretches its last 0.3 s.
            Host.Advance(1.5f);
            Assert.False(boss.gameObject.activeSelf);
            // The star's state reads Death even though the game was won.
            Assert.Equal(StarController.EStarState.Death, Arena.Player.GetComponent<StarController>().GetSetState);
            TestGame.NoErrors();
        }

        [Fact]
        public void ADeadStarStaysWhereItDiedAndTouchesNothingMore()
        {
            TestGame.Boot();
            // Trial 0 is played for 12 s before the tornado is placed 10 to the star's left.
            TestGame.Do("open TrialMenu1", "click trial 0", "tap", "wait 12");
            var star = Arena.Player.GetComponent<StarController>();
            // A tornado's hit ends the trial, and the tornado pushes the star as it dies.
            Arena.Spawn("WindyCloudLOD", Arena.Player.transform.position + new Vector3(-10f, 0f, 0f));
            // At most 300 frames for the tornado's hit to end the trial.
            for (int i = 0; i < 300 && star.GetSetState != StarController.EStarState.Death; i++) Host.Frame();
            Assert.Equal(StarController.EStarState.Death, star.GetSetState);
            Vector3 died = Arena.Player.transform.position;
            Host.Advance(2f);
            // Two seconds on, the star is still where it died (within the Vector3 == tolerance),
            // so nothing moved it after death.
            Assert.Equal(died, Arena.Player.transform.position);
            Arena.Spawn("HappyCloudLOD", died);
            Host.Advance(0.5f);
            // A cloud placed right on the dead star counts no pickup.
            Assert.Equal(0, Arena.Mode.getnumpickups);
            TestGame.NoErrors();
        }

        [Fact]
        public void ElectricWallMakesItsTwoNodesAndItsTouchHurtsAndStuns()
        {
            Arena.Star();
            var wall = Arena.Spawn("ElectricWallPF", Arena.Spot + new Vector3(4f, 0f, 0f));
            var nodes = wall.transform.Cast<Transform>().Select(t => t.position).ToArray();
            // Cast<Transform>() lists the direct children in order: one node 2.5 above the wall,
            // one 2.5 below.
            Assert.Equal(new[] { Arena.Spot + new Vector3(4f, 2.5f, 0f), Arena.Spot + new Vector3(4f, -2.5f, 0f) }, nodes);

            Arena.Touch(wall.transform);
            Assert.Equal(7, Arena.Health);
            Assert.False(Arena.Controls);
            // The hit effect appears at the wall's own position, not at the point of contact.
            Assert.Equal(wall.transform.position, GameObject.Find("ElectricHitPS(Clone)").transform.position);
            // Controls are back within 1.1 s, so the stun is shorter than that.
            Host.Advance(1.1f);
            Assert.True(Arena.Controls);
            TestGame.NoErrors();
        }

        [Fact]
        public void InTheTutorialRocksSparkWhereHitTheGateSpinsAndBlowsOpenAndTheArtefactWins()
        {
            TestGame.Boot();
            TestGame.Do("open MainMenu", "click tutorial", "tap", "wait 1.1");
            // Gate 2 of the tutorial; its rotation changing over half a second shows it spinning.
            var barrier = TutorialManager._instance._gates[2];
            var spin = barrier._gate.transform.rotation;
            Host.Advance(0.5f);
            Assert.NotEqual(spin, barrier._gate.transform.rotation);

            var player = GameManager._instance.getPlayer.transform;
            var rock = PoolManager._instance.GetObjectFromPool("AsteroidLOD");
            rock.transform.position = player.position + new Vector3(6f, 0f, 0f);
            Host.Frame();
            // The rock stands 6 right of the star; the star is then parked 0.9 left of the rock,
            // at +5.1, and the spark is expected at its new position + 0.5, at +5.6, 0.4 short of
            // the rock's centre.
            Arena.Park(rock.transform.position + new Vector3(-0.9f, 0f, 0f));
            Host.Advance(0.05f);
            Assert.Equal(player.position + new Vector3(0.5f, 0f, 0f), GameObject.Find("RockHitPS(Clone)").transform.position);

            // Resting on the Gate moves the tutorial to its Enemies stage and blows the gate open:
            // explosion and border on, gate and hitbox off, and the explosion gone 3 s later.
            Arena.Park(GameObject.Find("Gate").transform.position);
            Host.Advance(0.05f);
            Assert.Equal(GameModeBase.ETUTORIALSTATE.Enemies, GameManager._instance._activeGameMode._eTutorialState);
            Assert.True(barrier._explosion.activeSelf && barrier._GateBorder.activeSelf);
            Assert.False(barrier._gate.activeSelf || barrier._hitbox.activeSelf);
            Host.Advance(3f);
            Assert.False(barrier._explosion.activeSelf);

            var artefact = GameObject.Find("Artefact");
            // Reaching the artefact finishes the tutorial and ends the game as a win, with the win
            // clip played and the artefact's Obtained animation running.
            Arena.Park(artefact.transform.position);
            Host.Advance(0.05f);
            Assert.Equal(GameModeBase.ETUTORIALSTATE.Finish, GameManager._instance._activeGameMode._eTutorialState);
            Assert.True(GameManager._instance._activeGameMode.GetGameOverState);
            Assert.Contains(MusicManager._instance._winClip, MusicManager._instance._audio.Played);
            Assert.True(artefact.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Obtained"));
            Assert.Equal(artefact.transform.position, GameObject.Find("ArtefactParticles(Clone)").transform.position);
            Host.Advance(0.5f);
            Assert.False(artefact.activeSelf);
            TestGame.NoErrors();
        }

        [Fact]
        public void PickupsScoreLivesAbsorbHitsTheTeleporterIsAGateAndKEntityIsABratazo()
        {
            Arena.Star();
            // The behaviour sits on the entity's near LOD level, so the entity is its parent,
            // which is what gets hidden.
            var cloud = Arena.Near<PickupBehaviour>(Arena.Spawn("HappyCloudLOD", Arena.Spot + new Vector3(2f, 0f, 0f)));
            Arena.Touch(cloud);
            Assert.Equal("10", Arena.Score);
            Assert.Equal(1, Arena.Mode.getnumpickups);
            Host.Advance(0.5f);
            Assert.False(cloud.transform.parent.gameObject.activeSelf);

            // The sun scores nothing on the first touch and plays one sound; the second touch adds
            // 20 (10 to 30).
            var sun = Arena.Near<PickupBehaviour>(Arena.Spawn("HappySunLOD", Arena.Spot + new Vector3(-2f, 0f, 0f)));
            Arena.Touch(sun);
            Assert.Equal("10", Arena.Score);
            Assert.Single(sun.GetComponent<AudioSource>().Played);
            Arena.Touch(sun);
            Assert.Equal("30", Arena.Score);

            // From BratazoEntityLOD, the near level is named KEntity; touching it counts a bratazo
            // and adds 50 (30 to 80).
            var bratazo = Arena.Near<PickupBehaviour>(Arena.Spawn("BratazoEntityLOD", Arena.Spot + new Vector3(0f, -3f, 0f)));
            Assert.Equal("KEntity", bratazo.name);
            Arena.Touch(bratazo);
            Assert.Equal(1, Arena.Mode.getbratazos);
            Assert.Equal("80", Arena.Score);

            // The teleporter is a gate by its name: no score where it stands; in Star mode it wins the world.
            var teleporter = Arena.Near<PickupBehaviour>(Arena.Spawn("TeleportPointPF", Arena.Spot + new Vector3(0f, 3f, 0f)));
            Arena.Touch(teleporter);
            Assert.Equal("80", Arena.Score);
            Assert.True(Arena.Mode.GetGameOverState);
            TestGame.NoErrors();
        }

        [Fact]
        public void GoldenEagleTeleportsToAnOpenCellOfItsRoomOnTheFirstHitAndDiesOnTheSecond()
        {
            Arena.Star();
            // Room 0 of the world generator, given to the eagle as its spawn room before it is
            // touched.
            var room = GameObject.Find("WorldGenerator").GetComponent<WorldGenerator>()._rooms[0].GetComponent<RoomGenerator>();
            var entity = Arena.Spawn("GoldenEagleLOD", Arena.Spot + new Vector3(2f, 0f, 0f));
            var eagle = Arena.Near<EagleBehaviour>(entity);
            eagle.SetSpawnRoom = room;
            Arena.Touch(eagle);
            // The first touch turns its collider off at once and scores nothing; 0.3 s later the
            // entity stands on the grid position of one of that room's open cells.
            Assert.False(eagle.GetComponent<Collider>().enabled);
            Host.Advance(0.3f);
            Assert.Contains(room.GetOpenList, c => c._GridPos == entity.transform.position);
            Assert.Equal("0", Arena.Score);

            // The star follows it there; resting on it for a second kills it for 100 points.
            Arena.Park(entity.transform.position);
            Host.Advance(1f);
            Assert.Equal("100", Arena.Score);
            Assert.False(entity.activeSelf);
            TestGame.NoErrors();
        }

        [Fact]
        public void HunterChasesWhenNearThenExplodesHurtingAndStunningTheStar()
        {
            Arena.Star();
            var hunter = Arena.Near<HunterBehaviour>(Arena.Spawn("HunterCloudLOD", Arena.Spot + new Vector3(12f, 0f, 0f)));
            // 12 away the hunter stays idle; 7 away it chases after one frame, so its reach lies
            // between 7 and 12.
            Host.Advance(0.5f);
            Assert.Equal(HunterBehaviour.EState.Idle, hunter._currentState);
            // The entity's root is moved, because the behaviour is on a child.
            hunter.transform.parent.position = Arena.Spot + new Vector3(7f, 0f, 0f);
            Host.Frame();
            Assert.Equal(HunterBehaviour.EState.Chase, hunter._currentState);
            Assert.Equal("HunterChase (Instance)", hunter.GetComponent<Renderer>().material.name);
            float start = Vector3.Distance(hunter.transform.position, Arena.Spot);
            Host.Advance(0.3f);
            // Closer after 0.3 s: the hunter moves toward the star at Spot.
            Assert.True(Vector3.Distance(hunter.transform.position, Arena.Spot) < start);
            // It explodes when it touches the star or at the latest 3.5 s into the chase.
            for (int i = 0; i < 200 && hunter._currentState != HunterBehaviour.EState.Dying; i++) Host.Frame();
            Assert.Equal(HunterBehaviour.EState.Dying, hunter._currentState);
            Assert.Equal(7, Arena.Health);
            Assert.False(Arena.Controls);
            // Controls return within 1.6 s, and by then the entity has been hidden.
            Host.Advance(1.6f);
            Assert.True(Arena.Controls);
            Assert.False(hunter.transform.parent.gameObject.activeSelf);

            // A chase cut short by a touch leaves no timer behind: taken again at once, it chases.
            for (int i = 0; i < 2; i++)
            {
                Arena.Park(Arena.Spot);
                // The pool hands back the same hunter each time, so both chases run on the object
                // whose first chase ended early.
                Assert.Same(hunter, Arena.Near<HunterBehaviour>(Arena.Spawn("HunterCloudLOD", Arena.Spot + new Vector3(7f, 0f, 0f))));
                Host.Frame();
                Assert.Equal(HunterBehaviour.EState.Chase, hunter._currentState);
                Arena.Touch(hunter);
                // Up to 200 frames for the touched hunter to explode and be hidden.
                for (int j = 0; j < 200 && hunter.transform.parent.gameObject.activeSelf; j++) Host.Frame();
                Assert.False(hunter.transform.parent.gameObject.activeSelf);
            }
            TestGame.NoErrors();
        }

        [Fact]
        public void MinerCirclesThreeMinesAndAMineThatHitsHidesItself()
        {
            Arena.Star();
            var miner = Arena.Near<MinerBehaviour>(Arena.Spawn("MinerCloudLOD", Arena.Spot + new Vector3(0f, 10f, 0f)));
            Host.Advance(0.5f);
            var mines = miner.GetComponentsInChildren<MineObjectBehaviour>();
            Assert.Equal(3, mines.Length);
            var before = mines.Select(m => m.transform.position).ToArray();
            Host.Frame();
            // After one more frame every mine lies 3.9 to 6.1 from the miner and each has moved,
            // which is the circling.
            Assert.All(mines, m => Assert.InRange(Vector3.Distance(m.transform.position, miner.transform.position), 3.9f, 6.1f));
            Assert.All(Enumerable.Range(0, 3), i => Assert.NotEqual(before[i], mines[i].transform.position));

            // Only the touched mine hides; the other two stay on.
            Arena.Touch(mines[1]);
            Assert.Equal(7, Arena.Health);
            Assert.False(Arena.Controls);
            Assert.False(mines[1].gameObject.activeSelf);
            Assert.True(mines[0].gameObject.activeSelf && mines[2].gameObject.activeSelf);
            TestGame.NoErrors();
        }

        [Fact]
        public void ShooterCloudFiresThreeShotBurstsOfFireOrIceWhileTheStarIsInRange()
        {
            Arena.Star();
            var cloud = Arena.Near<ShooterCloudBehaviour>(Arena.Spawn("ShooterCloudLOD", Arena.Spot + new Vector3(20f, 0f, 0f)));
            // Exactly one of the two particle objects is on: index 0 means fire, otherwise ice,
            // and the later names are checked against that choice.
            bool fire = cloud._particles[0].activeSelf;
            Assert.NotEqual(fire, cloud._particles[1].activeSelf);
            // 20 away the cloud does not fire; Around would still see its shots, since radius 30
            // reaches that far.
            Host.Advance(1f);
            Assert.Empty(Arena.Around<ShooterObjectBehaviour>());

            // Moved to 8 right of the star: within half a second it faces left, toward the star,
            // and three shots are near.
            cloud.transform.parent.position = Arena.Spot + new Vector3(8f, 0f, 0f);
            Host.Advance(0.5f);
            Assert.True(cloud.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Left"));
            Assert.Equal((fire ? "FireLeft" : "IceLeft") + " (Instance)", cloud.GetComponent<Renderer>().material.name);
            var shots = Arena.Around<ShooterObjectBehaviour>();
            Assert.Equal(3, shots.Length);
            Assert.All(shots, s => Assert.Equal((fire ? "FireProjectile" : "IceProjectile") + "(Clone)", s.name));
            // 0.6 s more for a shot to reach the star: one hit and the stun.
            Host.Advance(0.6f);
            Assert.Equal(7, Arena.Health);
            Assert.False(Arena.Controls);
            TestGame.NoErrors();
        }

        [Fact]
        public void WindyCloudBlowsATornadoEvery165SecondsWhileTheStarIsInRange()
        {
            Arena.Star();
            Arena.Spawn("WindyCloudLOD", Arena.Spot + new Vector3(10f, 0f, 0f));
            TornadoBehaviour first = null;
            var hits = new System.Collections.Generic.List<float>();
            // Each frame parks the star back at Spot, so tornado pushes never carry it out of the
            // cloud's range, and records the game time of any frame that lowered health.
            for (int i = 0; i < 300; i++)
            {
                Arena.Park(Arena.Spot);
                int before = Arena.Health;
                Host.Frame();
                first ??= Arena.Around<TornadoBehaviour>().FirstOrDefault();
                if (Arena.Health < before) hits.Add(Time.time);
            }
            // Three hits in the 300 frames, and the first two 1.6 to 1.7 s apart.
            Assert.Equal(3, hits.Count);
            Assert.InRange(hits[1] - hits[0], 1.6f, 1.7f);
            // The tornado caught first is the only one near Spot at the end: the same object blows
            // again.
            Assert.Same(first, Arena.Around<TornadoBehaviour>().Single());
            TestGame.NoErrors();
        }

        [Fact]
        public void SplitterGrowsNearTheStarThenBurstsIntoFourPiecesThatChaseAndExplode()
        {
            Arena.Star();
            var splitter = Arena.Near<SplitterBehaviour>(Arena.Spawn("SplitterCloudLOD", Arena.Spot + new Vector3(6f, 0f, 0f)));
            // 6 away, after a second the splitter has noticed the star and grown past 1.5 but has
            // not burst.
            Host.Advance(1f);
            Assert.True(splitter._InRadius);
            Assert.True(splitter.transform.localScale.x > 1.5f);
            Assert.Empty(Arena.Around<SplittableObject>());
            Host.Advance(1f);
            // A second later it is hidden and four pieces are near Spot.
            Assert.False(splitter.transform.parent.gameObject.activeSelf);
            var pieces = Arena.Around<SplittableObject>();
            Assert.Equal(4, pieces.Length);
            Host.Advance(2.7f);
            // After 2.7 s more every piece has exploded on the star, one health each: 8 - 4 = 4.
            Assert.Equal(4, Arena.Health);
            Assert.All(pieces, p => Assert.False(p.gameObject.activeSelf));

            // A piece that an obstacle blew up chases the star again when reused.
            var rock = Arena.Spawn("AsteroidLOD", Arena.Spot + new Vector3(20f, 0f, 0f));
            // A piece placed on a rock 20 away is blown up by the obstacle within 0.1 s.
            var piece = Arena.Spawn("SplitterPiece", rock.transform.position);
            Host.Advance(0.1f);
            Assert.False(piece.activeSelf);
            // Reused, it is the same object; placed 15 above Spot, it is active a second later and
            // below 14, so it has moved more than 1 toward the star.
            Assert.Same(piece, Arena.Spawn("SplitterPiece", Arena.Spot + new Vector3(0f, 15f, 0f)));
            Host.Advance(1f);
            Assert.True(piece.activeSelf);
            Assert.True(piece.transform.position.y < 14f);
            TestGame.NoErrors();
        }

        [Fact]
        public void GrumpyCloudHurtsThundersAndStunsUnlessHitWithAChargedShot()
        {
            Arena.Star();
            var entity = Arena.Spawn("GrumpyCloudLOD", Arena.Spot + new Vector3(3f, 0f, 0f));
            var cloud = Arena.Near<GrumpyCloudBehaviour>(entity);
            // After Spawn's frame the near level is active.
            Assert.True(cloud.gameObject.activeInHierarchy);

            // A plain touch hurts and stuns, with the thunder on; the stun and the thunder both
            // end within 1.2 s.
            Arena.Touch(cloud);
            Assert.Equal(7, Arena.Health);
            Assert.True(cloud._ThunderSystem.activeSelf);
            Assert.False(Arena.Controls);
            Host.Advance(1.2f);
            Assert.True(Arena.Controls);
            Assert.False(cloud._ThunderSystem.activeSelf);

            // A charged swipe shot into the cloud costs no health and kills it: one enemy, 20
            // points.
            TestGame.Do("press 540 900", "wait 0.4", "release 540 1400");
            Arena.Touch(cloud, rest: false);
            Assert.Equal(7, Arena.Health);
            Assert.Equal(1, Arena.Mode.getenemies);
            Assert.Equal("20", Arena.Score);
            Host.Advance(0.5f);
            Assert.False(entity.activeSelf);
            // Half a second later the entity has left play, and the next request to the pool
            // returns it.
            Assert.Same(entity, PoolManager._instance.GetObjectFromPool("GrumpyCloudLOD"));
            TestGame.NoErrors();
        }
    }
}
