/*
 * Plays a booted trial and drives the player profile directly to check three rules: the pickup
 * chain's time and distance windows, the stars a score earns against a trial's three targets, and
 * the new-high-score flag. The chain count comes from GameModeBase's private field through
 * reflection, so the string here must match that field's name. Each test boots the game itself
 * before touching GameManager or the profile.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The trial's rules: pickup chains, stars against the targets, the new-high-score flag.</summary>
    public class PlayRuleTests
    {
        /// <summary>
        /// GetValue returns an object, so the cast assumes the field is an int.
        /// </summary>
        private static int Chain(GameModeBase mode) =>
            (int)typeof(GameModeBase).GetField("_pickupchain", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mode);

        [Fact]
        public void AChainBreaksOnItsTimeAndDistanceWindowsAndEveryFifthPickupWidensThem()
        {
            TestGame.Boot();
            // Launched, the star comes to rest; pickups are scored around it.
            TestGame.Do("open TrialMenu1", "click trial 0", "tap", "wait 12");
            var mode = GameManager._instance._activeGameMode;
            Vector3 at = GameManager._instance.getPlayer.transform.position;
            // Each pickup scores 1 at a point x units along the x axis from where the star rested,
            // so the gap between two pickups is the difference of their x values.
            void Pick(float x) => mode.IncrementScore(1, at + new Vector3(x, 0f, 0f), true);

            // Half a second and one unit apart, the second pickup makes a chain of 2.
            Pick(0); Host.Advance(0.5f); Pick(1);
            Assert.Equal(2, Chain(mode));
            // After 1.2 s with no pickup the chain is back at 0, and two pickups six units apart
            // leave it at 1, so the plain window lies between 0.5 and 1.2 s and between 1 and 6
            // units.
            Host.Advance(1.2f);
            Assert.Equal(0, Chain(mode));
            Pick(0); Pick(6);
            Assert.Equal(1, Chain(mode));

            // After every fifth pickup the next may come 2 s later and 13 units away.
            Host.Advance(1.2f);
            // Pickups at x 0 to 4 make a chain of five, so the window is widened and a pickup 1.5
            // s later still counts, making 6.
            for (int i = 0; i < 5; i++) Pick(i);
            Host.Advance(1.5f);
            Pick(4);
            Assert.Equal(6, Chain(mode));
            // Four close pickups bring the chain to 10, ending at x 3; the pickup at -7 is 10
            // units away, inside the widened window after the tenth, so the chain reaches 11.
            for (int i = 0; i < 4; i++) Pick(i);
            Pick(-7);
            Assert.Equal(11, Chain(mode));
            // Another 10-unit gap after the eleventh pickup falls outside the plain window, so the
            // chain restarts at 1.
            Pick(3);
            Assert.Equal(1, Chain(mode));
        }

        [Fact]
        public void StarsComeFromTheTrialsTargetsAndTheHighScoreFlagFromTheBestBeforeTheSubmit()
        {
            TestGame.Boot();
            var profile = GameManager._playerProfile;
            var trial = profile.GetTrial(3);
            // Each target and the score one below it: reaching a target earns its star, and one
            // point less earns the star below.
            int[] scores = { trial._score1 - 1, trial._score1, trial._score2 - 1, trial._score2, trial._score3 - 1, trial._score3 };
            Assert.Equal(new[] { 0, 1, 1, 2, 2, 3 }, System.Array.ConvertAll(scores, s => profile.GetStarsThisTry(3, s)));

            // IsHigherScore is checked after each submit and compares with the best held before
            // it: 200 beats the first best, 150 leaves 200 as the kept best, and 201 beats 200.
            profile.SubmitTrialData(200, 3);
            Assert.True(profile.IsHigherScore(3, 200));
            profile.SubmitTrialData(150, 3);
            Assert.False(profile.IsHigherScore(3, 150));
            Assert.Equal(200, trial._highestscore);
            profile.SubmitTrialData(201, 3);
            Assert.True(profile.IsHigherScore(3, 201));
        }
    }
}
