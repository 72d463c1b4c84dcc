using UnityEngine;

namespace Example
{
    /// <summary>
    /// Scenes 4 to 39: trials 0 to 35, one layout for all (the trial's time and targets come from the
    /// profile). The launch flies the star up the column x = 0 and its drift dies out at y = 30;
    /// a swipe up carries it through twelve pickups to the gate. Level with where the drift ends, a
    /// grumpy cloud waits to the left (its hit ends the trial) and a white cloud to the right (it
    /// only pushes and stuns). An electric wall stands right of the pickups.
    /// </summary>
    public static class TrialScene
    {
        public static readonly Vector3 Start = Vector3.zero;
        public static readonly Vector3 GatePosition = new Vector3(0f, 54f, 0f);
        public static readonly Vector3 HazardPosition = new Vector3(-16f, 30f, 0f), WhiteCloudPosition = new Vector3(14f, 30f, 0f);
        public static readonly Vector3 WallPosition = new Vector3(8f, 44f, 0f);
        public const int Pickups = 12;

        public static void Build(int trial)
        {
            Make.At("Launcher", null, Start);
            Level.Common(Start);
            // Each pickup stands alone: a spent pickup sends its parent back to the pool.
            for (int i = 0; i < Pickups; i++) Level.Pickup("Pickup", new Vector3(0f, 34f + 1.5f * i, 0f));
            Level.Gate(GatePosition);
            Cloud("GrumpyCloud", HazardPosition, 1);
            Cloud("WhiteCloud", WhiteCloudPosition, 0);
            Object.Instantiate(Resources.Load("ElectricWallPF"), WallPosition, Quaternion.identity);
        }

        /// <summary>A grumpy cloud: a charged shot destroys it; any other touch pushes the star back, stuns it and does the damage.</summary>
        public static GrumpyCloudBehaviour Cloud(string name, Vector3 at, int damage)
        {
            var go = Make.At(name, null, at, typeof(AudioSource));
            go.transform.localScale = Vector3.one * 3f;
            Make.Sphere(go, 0.5f, true);
            var thunder = Make.Go("Thunder", go.transform);
            var cloud = go.AddComponent<GrumpyCloudBehaviour>();
            cloud._ThunderSystem = thunder;
            cloud._hitParticles = "HitParticles";
            cloud._pickupParticles = "CloudParticles";
            cloud._damageAmount = damage;
            cloud._scoreAmount = 5;
            return cloud;
        }
    }
}
