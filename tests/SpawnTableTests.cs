/*
 * Checks the spawn tables of a fresh EntitySpawnManager: three world tables that start with "None"
 * and whose start and end weights each sum to 100, and thirty survival waves, none empty, whose
 * rows start at weight 0.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class SpawnTableTests
    {
        [Fact]
        public void TablesHoldWhatTheirCommentsState()
        {
            var m = new EntitySpawnManager();
            Assert.Equal(3, m._entities.Length);
            foreach (var world in m._entities)
            {
                Assert.Equal("None", world[0]._name);
                Assert.Equal(100, world.Sum(e => e._startvalue));
                Assert.Equal(100, world.Sum(e => e._endvalue));
            }
            Assert.Equal(30, m._survivalEntities.Length);
            Assert.All(m._survivalEntities, wave => Assert.NotEmpty(wave));
            Assert.All(m._survivalEntities.SelectMany(w => w), e => Assert.Equal(0, e._startvalue));
            var last = m._survivalEntities[29].Select(e => e._name).ToList();
            // The names are compared in order, so the last two waves must list the same entities
            // in the same order.
            Assert.Equal(last, m._survivalEntities[28].Select(e => e._name).ToList());
            Assert.DoesNotContain("HailLOD", last);
            Assert.Contains("HailLOD", m._survivalEntities[27].Select(e => e._name));
        }
    }
}
