using UnityEngine;

namespace Example
{
    /// <summary>The parts every game scene has: the pool, the main camera, the LOD manager and the player.</summary>
    public static class Level
    {
        /// <summary>Builds them with the player at <paramref name="start"/> (on its launcher).</summary>
        public static StarController Common(Vector3 start)
        {
            Make.Go("PoolManager", null, typeof(PoolManager));
            var cam = Make.At("Main Camera", null, new Vector3(start.x, start.y, -10f), typeof(Camera), typeof(CameraFollow));
            cam.tag = "MainCamera";
            Make.Go("LODManager", null, typeof(LODManager));
            return Player(start);
        }

        /// <summary>The star: tagged "Player", a sphere body, StarController.</summary>
        public static StarController Player(Vector3 at)
        {
            var go = Make.At("Player", null, at);
            go.tag = "Player";
            Make.Sphere(go, 0.5f, false, true);
            return go.AddComponent<StarController>();
        }

        /// <summary>A pickup on layer 11 (scored at its position): a trigger sphere with PickupBehaviour.</summary>
        public static PickupBehaviour Pickup(string name, Vector3 at, int score = 1, Transform parent = null)
        {
            var go = Make.At(name, parent, at, typeof(AudioSource));
            go.layer = 11;
            Make.Sphere(go, 0.5f, true);
            var p = go.AddComponent<PickupBehaviour>();
            p._scoreAmount = score;
            p._pickupParticles = "PickupParticles";
            return p;
        }

        /// <summary>The gate: an object named "Gate" whose PickupBehaviour reports GateCollected.</summary>
        public static PickupBehaviour Gate(Vector3 at)
        {
            var go = Make.At("Gate", null, at, typeof(AudioSource));
            Make.Sphere(go, 1.5f, true);
            var p = go.AddComponent<PickupBehaviour>();
            p._pickupParticles = "GateParticles";
            return p;
        }
    }
}
