using UnityEngine;

namespace Example
{
    /// <summary>
    /// Scene 40: a generated world, Star (the world of GameManager.worldindex) or Survival. The
    /// WorldGenerator builds the rooms downward from its own position as it wakes, after the pool;
    /// the star starts on room 0's launcher.
    /// </summary>
    public static class WorldScene
    {
        public static readonly Vector3 Start = Vector3.zero;

        public static void Build()
        {
            KeepToThePlane(Level.Common(Start));
            Make.At("WorldGenerator", null, Start, typeof(WorldGenerator));
        }

        /// <summary>The star's body keeps to the plane of play: knocks from entities at other depths
        /// (EntitySpawnManager's _depth) must not push it out of their reach.</summary>
        public static void KeepToThePlane(StarController star) =>
            star.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
    }
}
