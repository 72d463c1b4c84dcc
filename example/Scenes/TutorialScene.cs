using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Scene 3: the tutorial, laid up the column x = 0. The launch and the first shots (flicks,
    /// charged shots, steering) stay below y = 40, above a grumpy cloud under the launcher; above
    /// them, each behind a barrier that the tutorial removes when its step comes: 30 pickups, the
    /// gate, five enemies and the artefact.
    /// </summary>
    public static class TutorialScene
    {
        public static readonly Vector3 Start = Vector3.zero;
        public static readonly Vector3 CloudPosition = new Vector3(0f, -4.5f, 0f);

        /// <summary>The artefact's controller: "Obtained" once IsObtained is set.</summary>
        public static readonly RuntimeAnimatorController ArtefactController =
            new RuntimeAnimatorController("ArtefactController", a => a.GetBool("IsObtained") ? "Obtained" : "Idle");

        public static void Build()
        {
            Make.At("Launcher", null, Start);
            Level.Common(Start);
            TrialScene.Cloud("GrumpyCloud", CloudPosition, 7);

            var manager = Make.Go("TutorialManager", null, typeof(TutorialManager)).GetComponent<TutorialManager>();
            manager._gates = new[] { Barrier(40f), Barrier(64f), Barrier(69.5f), Barrier(85f) };
            for (int i = 0; i < 30; i++) Level.Pickup("Pickup", new Vector3(0f, 42f + 0.7f * i, 0f));
            Level.Gate(new Vector3(0f, 66.5f, 0f));
            for (int i = 0; i < 5; i++) Enemy(new Vector3(0f, 76f + 1.5f * i, 0f));

            var artefact = Make.At("Artefact", null, new Vector3(0f, 88f, 0f), typeof(Animator));
            artefact.GetComponent<Animator>().runtimeAnimatorController = ArtefactController;
            Make.Sphere(artefact, 1f, true);
            artefact.AddComponent<ArtefactScript>();
        }

        /// <summary>A barrier across the column: the spinning gate, its hitbox, the explosion, the border.</summary>
        private static GateScript Barrier(float y)
        {
            var go = Make.At("Barrier", null, new Vector3(0f, y, 0f));
            var gate = go.AddComponent<GateScript>();
            gate._gate = Make.Go("_gate", go.transform);
            gate._hitbox = Make.Go("_hitbox", go.transform);
            Make.Sphere(gate._hitbox, 1f, false);
            gate._explosion = Make.Go("_explosion", go.transform);
            gate._GateBorder = Make.Go("_GateBorder", go.transform);
            gate._GateBorder.SetActive(false);
            return gate;
        }

        /// <summary>An enemy: one life, so a flick only chips it and a charged shot kills it, for a kill.</summary>
        private static PickupBehaviour Enemy(Vector3 at)
        {
            var go = Make.At("Enemy", null, at, typeof(AudioSource));
            Make.Sphere(go, 0.5f, true);
            var enemy = go.AddComponent<PickupBehaviour>();
            enemy._scoreAmount = 5;
            enemy._pickupParticles = "EnemyParticles";
            // Set as the inspector sets a serialized field.
            typeof(PickupBehaviour).GetField("_life", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(enemy, 1);
            return enemy;
        }
    }
}
