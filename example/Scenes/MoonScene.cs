using UnityEngine;

namespace Example
{
    /// <summary>
    /// Scene 41: the moon. The boss hangs 30 above the launcher, clear of the launch, with its beams
    /// (off until the beam phase), its warning and, beside it, three explosions for its end; hunters
    /// come out at three spawn points around it; four breakable rocks float about the arena.
    /// </summary>
    public static class MoonScene
    {
        public static readonly Vector3 Start = Vector3.zero;
        public static readonly Vector3 BossPosition = new Vector3(0f, 30f, 0f);

        public static void Build()
        {
            WorldScene.KeepToThePlane(Level.Common(Start));
            var go = Make.At("Moon", null, BossPosition, typeof(AudioSource), typeof(Rigidbody));
            go.layer = Prefabs.Hazards;
            go.GetComponent<Rigidbody>().drag = 2f;
            Make.Sphere(go, 3f, true);
            var mesh = Make.Go("MoonBoss", go.transform, typeof(MeshRenderer));
            var boss = go.AddComponent<BossBehaviour>();
            boss._MoonMesh = mesh.transform;
            boss._moonmat = Make.Material("Moon");
            boss._moonhitmat = Make.Material("MoonHit");
            mesh.GetComponent<MeshRenderer>().sharedMaterial = boss._moonmat;
            boss._moonwarning = Make.Go("Warning", go.transform);
            boss._Beamer = Make.Go("Beamer", go.transform, typeof(ParticleSystem));
            boss._Beams = Make.Go("Beams", go.transform);
            foreach (float side in new[] { -1f, 1f })
            {
                // One beam 8 to each side at the boss's height: (-8, 30, 0) and (8, 30, 0).
                var beam = Make.At("Beam", boss._Beams.transform, BossPosition + new Vector3(8f * side, 0f, 0f), typeof(BeamScript));
                beam.tag = "Beams";
                beam.layer = Prefabs.Beams;
                Make.Sphere(beam, 2f, false);
            }
            // Switched off only after being built, with both beams under Beams.
            foreach (var off in new[] { boss._moonwarning, boss._Beamer, boss._Beams }) off.SetActive(false);

            boss._hunterSpawns = new Transform[3];
            for (int i = 0; i < 3; i++)
                boss._hunterSpawns[i] = Make.At("HunterSpawn", null, BossPosition + Quaternion.Euler(0f, 0f, 120f * i) * new Vector3(0f, 14f, 0f)).transform;
            boss._Explosions1 = Explosion(1); boss._Explosions2 = Explosion(2); boss._Explosions3 = Explosion(3);

            for (int i = 0; i < 4; i++)
            {
                // Radius 12 at 45, 135, 225 and 315 degrees. The first rock sits at about (-8.5,
                // 38.5).
                var rock = Make.At("Rock", null, BossPosition + Quaternion.Euler(0f, 0f, 45f + 90f * i) * new Vector3(0f, 12f, 0f), typeof(MeshRenderer));
                rock.tag = "Breakable";
                rock.layer = Prefabs.Obstacles;
                Make.Sphere(rock, 1f, false, true);
                rock.AddComponent<RotatingBehaviour>();
                rock.AddComponent<HitScript>()._hitParticles = "RockHitPS";
            }
        }

        private static GameObject Explosion(int n)
        {
            var go = Make.At("Explosions" + n, null, BossPosition, typeof(ParticleSystem));
            // Built inactive, like the warning and the beams.
            go.SetActive(false);
            return go;
        }
    }
}
