/*
 * Checks the generated world and its scene components after Arena sets up a game. Rooms must be
 * placed and filled from the matching EntitySpawnManager table, survival must draw from its first
 * wave, LodGrouper must switch levels by camera distance, and TimedObjectActivator and
 * TimedObjectDestructor must run their timed actions. Spawned entities are found through
 * PoolManager's private _names map, which pairs each pooled object with the name it was taken by.
 * Only objects with a LodGrouper count as entities, and In assigns them to a room by position.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

namespace Game.Tests
{
    public class WorldTests
    {
        /// <summary>
        /// The generator is looked up by name on each access, so after a reload this returns the
        /// new scene's generator.
        /// </summary>
        private static WorldGenerator Generator => GameObject.Find("WorldGenerator").GetComponent<WorldGenerator>();

        /// <summary>The entities the rooms took from the pool, with the names they were taken by.</summary>
        private static KeyValuePair<GameObject, string>[] Entities() =>
            ((Dictionary<GameObject, string>)typeof(PoolManager).GetField("_names", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(PoolManager._instance))
            .Where(e => e.Key.GetComponent<LodGrouper>() != null).ToArray();

        /// <summary>The entities standing in room i (90 x 70 around its position).</summary>
        private static string[] In(int i, KeyValuePair<GameObject, string>[] entities)
        {
            // Rooms are 80 apart vertically. A box with half-height 35 around room 0 spans y -35
            // to 35, and room 1's spans -115 to -45, so the boxes leave a gap of 10 and never
            // overlap.
            Vector3 c = Generator._rooms[i].transform.position;
            // Entities are matched on x and y only, because z holds the table depth.
            return entities.Where(e => Mathf.Abs(e.Key.transform.position.x - c.x) <= 45f && Mathf.Abs(e.Key.transform.position.y - c.y) <= 35f)
                .Select(e => e.Value).ToArray();
        }

        [Fact]
        public void StarWorldHasItsSkyAndRoomsFilledFromItsTableWithTheLauncherFirstAndTheTeleporterLast()
        {
            Arena.Unlocked();
            // World index 2 is expected to bring sky layer 2 and spawn table 2.
            TestGame.Do("open StarMenu", "click world 2");
            Assert.NotNull(GameObject.Find("SkyLayer2(Clone)"));
            Assert.Null(GameObject.Find("SkyLayer3(Clone)"));

            var rooms = Generator._rooms;
            Assert.Equal(GameManager._instance.NumberOfRooms, rooms.Length);
            // A fresh manager's world 2 table, keyed by name, gives the expected scale range and
            // depth of each spawned entity. ToDictionary throws if two rows share a name.
            var table = new EntitySpawnManager()._entities[2].ToDictionary(e => e._name);
            var entities = Entities();
            Assert.All(entities, e =>
            {
                // Indexing throws if an entity was taken by a name that is missing from the table.
                var row = table[e.Value];
                Assert.InRange(e.Key.transform.localScale.x, row._minScale, row._maxScale);
                Assert.Equal(row._depth, e.Key.transform.position.z);
            });
            for (int i = 0; i < rooms.Length; i++)
            {
                // Room i sits at y = -80 * i, for example room 3 at y = -240.
                Assert.Equal(new Vector3(0f, -80f * i, 0f), rooms[i].transform.position);
                var open = rooms[i].GetComponent<RoomGenerator>().GetOpenList;
                // Each room has 36 grid cells, and each cell either holds an entity or stays on
                // the open list, so the two counts add up to 36.
                Assert.Equal(36, In(i, entities).Length + open.Count);
                // Open cells are compared with entity positions in 2D, so no open cell may also be
                // occupied.
                Assert.All(open, c => Assert.DoesNotContain(entities, e => (Vector2)e.Key.transform.position == (Vector2)c._GridPos));
                Assert.Equal(i == 0, rooms[i].transform.Find("LauncherPF(Clone)") != null);
                Assert.Equal(i == rooms.Length - 1, rooms[i].transform.Find("TeleportPointPF(Clone)") != null);
            }
            // The first room draws by the start weights, the last by the end weights ("None" ends at 0).
            Assert.All(In(0, entities), n => Assert.True(table[n]._startvalue > 0));
            // Room 4 is indexed directly, so this test needs at least five rooms. The last room
            // must hold an entity with zero start weight, which shows it used end weights rather
            // than start weights.
            Assert.All(In(4, entities), n => Assert.True(table[n]._endvalue > 0));
            Assert.Contains(In(4, entities), n => table[n]._startvalue == 0);
            Assert.NotEmpty(rooms[0].GetComponent<RoomGenerator>().GetOpenList);
            Assert.Empty(rooms[4].GetComponent<RoomGenerator>().GetOpenList);
            TestGame.NoErrors();
        }

        [Fact]
        public void SurvivalWorldHasTheModesSkyAndRoomsFromTheFirstWavesTable()
        {
            Arena.Unlocked();
            TestGame.Do("open SurvivalMenu", "click survival");
            Assert.Equal(GameManager.EGameMode.Survival, GameManager._instance._eCurrentGameMode);
            // The sky layer comes from the active mode's GetSkyIndex rather than from a fixed
            // world number.
            Assert.NotNull(GameObject.Find("SkyLayer" + GameManager._instance._activeGameMode.GetSkyIndex + "(Clone)"));
            var wave = new EntitySpawnManager()._survivalEntities[0].Select(e => e._name).ToList();
            var entities = Entities();
            // Every wave row starts at 0, so the first room stays open.
            Assert.Equal(36, Generator._rooms[0].GetComponent<RoomGenerator>().GetOpenList.Count);
            // Other rooms still get entities, and each must be named in wave 0.
            Assert.NotEmpty(entities);
            Assert.All(entities, e => Assert.Contains(e.Value, wave));
            TestGame.NoErrors();
        }

        [Fact]
        public void LodGrouperSwitchesLevelsByCameraDistanceWhileBodiesFloatSpinAndFlutter()
        {
            Arena.Star();
            // Both bodies spawn 3 above the arena spot and 4 to either side, close enough for
            // level 0 to be selected.
            var rock = Arena.Spawn("AsteroidLOD", Arena.Spot + new Vector3(4f, 3f, 0f));
            var fly = Arena.Spawn("ButterflyLOD", Arena.Spot + new Vector3(-4f, 3f, 0f));
            var lod = fly.GetComponent<LodGrouper>();
            var near = lod.LodObjects[0];
            var spin = rock.transform.GetChild(0).rotation;
            // The near level's texture offset must change within 0.15 seconds, so the flutter
            // moves the material offset.
            var offset = near.GetComponent<Renderer>().material.mainTextureOffset;
            Host.Advance(0.15f);
            Assert.NotEqual(offset, near.GetComponent<Renderer>().material.mainTextureOffset);
            Host.Advance(0.85f);
            Assert.Equal(0, lod.iCurrentLodLevel);
            Assert.True(near.activeSelf && !lod.LodObjects[1].activeSelf);
            Assert.NotEqual(spin, rock.transform.GetChild(0).rotation);
            // After one second the near level has drifted from the root object, but by no more
            // than 6 units.
            Assert.NotEqual(fly.transform.position, near.transform.position);
            Assert.InRange(Vector3.Distance(fly.transform.position, near.transform.position), 0f, 6f);

            // Parking the camera 60 up selects level 1, and 120 up selects -1, where no level is
            // active; each gets two seconds to switch.
            Arena.Park(Arena.Spot + new Vector3(0f, 60f, 0f));
            Host.Advance(2f);
            Assert.Equal(1, lod.iCurrentLodLevel);
            Assert.True(!near.activeSelf && lod.LodObjects[1].activeSelf);
            Arena.Park(Arena.Spot + new Vector3(0f, 120f, 0f));
            Host.Advance(2f);
            Assert.Equal(-1, lod.iCurrentLodLevel);
            Assert.True(!near.activeSelf && !lod.LodObjects[1].activeSelf);
            TestGame.NoErrors();
        }

        [Fact]
        public void TimedObjectsActivateDeactivateDestroyReloadAndSelfDestruct()
        {
            Arena.Star();
            GameObject on = new GameObject("On"), off = new GameObject("Off"), gone = new GameObject("Gone");
            // The timer and the shell start inactive, so both begin counting when they are
            // activated together below.
            on.SetActive(false);
            var timer = new GameObject("Timer");
            timer.SetActive(false);
            var entries = timer.AddComponent<TimedObjectActivator>().entries;
            // The actions fire at 0.5, 1 and 2 seconds, and the reload entry needs no target.
            entries.entries = new[]
            {
                new TimedObjectActivator.Entry { target = on, action = TimedObjectActivator.Action.Activate, delay = 0.5f },
                new TimedObjectActivator.Entry { target = off, action = TimedObjectActivator.Action.Deactivate, delay = 0.5f },
                new TimedObjectActivator.Entry { target = gone, action = TimedObjectActivator.Action.Destroy, delay = 1f },
                new TimedObjectActivator.Entry { action = TimedObjectActivator.Action.ReloadLevel, delay = 2f },
            };
            var shell = new GameObject("Shell");
            shell.SetActive(false);
            var piece = new GameObject("Piece");
            piece.transform.SetParent(shell.transform);
            var destructor = shell.AddComponent<TimedObjectDestructor>();
            // Sets the private detach flag by reflection so the destructor unparents its children
            // before destroying the shell.
            typeof(TimedObjectDestructor).GetField("m_DetachChildren", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(destructor, true);
            timer.SetActive(true);
            shell.SetActive(true);

            // At 0.6 seconds the half-second entries have run, but the one-second destroy has not.
            Host.Advance(0.6f);
            Assert.True(on.activeSelf);
            Assert.False(off.activeSelf);
            // A destroyed Unity object tests false, which is what the checks on gone, shell,
            // piece, generator and timer rely on.
            Assert.True(gone);
            Host.Advance(0.5f);
            Assert.False(gone);
            // By 1.1 seconds the shell is destroyed, while its detached child survives with no
            // parent.
            Assert.False(shell);
            Assert.True(piece && piece.transform.parent == null);
            // Keeps the current generator so the reload can be seen as the old one being destroyed
            // and a new one being found.
            var generator = Generator;
            // At 2.1 seconds the reload has fired and replaced the World scene objects, including
            // the timer itself.
            Host.Advance(1f);
            Assert.Equal(Scenes.World, Host.ActiveScene);
            Assert.False(generator);
            Assert.False(timer);
            Assert.NotNull(Generator);
            TestGame.NoErrors();
        }
    }
}
