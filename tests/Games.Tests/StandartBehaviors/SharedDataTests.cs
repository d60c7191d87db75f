/*
 * Checks that SharedData.Save writes the run totals into a package and that Reset reads them back
 * while clearing the per-level counters. The counters are statics, so each test sets every value
 * it checks before acting.
 */
using Moon.Framework.Objects.Models;
using StandartBehaviors.Strongmen;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class SharedDataTests
    {
        [Fact]
        public void ResetReadsBackTheTotalsThatSaveWrote()
        {
            var package = new DataPackage();
            SharedData.PiratesKilled = 5;
            SharedData.TrapsDamaged = 2;
            SharedData.FailsCounter = 3;
            // Save stores pirates killed under shared_pirates_killed, and the other totals are
            // expected to round-trip the same way.
            SharedData.Save(package);
            Assert.Equal(5, package.SavedVariables["shared_pirates_killed"]);

            SharedData.PiratesKilled = 0;
            SharedData.TrapsDamaged = 0;
            SharedData.FailsCounter = 0;
            SharedData.LevelCoinsCount = 40;
            SharedData.LevelPiratesKilled = 4;
            // The totals must come back as 5, 2 and 3 from the package, while level coins and
            // level pirates killed drop to 0.
            SharedData.Reset(package);

            Assert.Equal(5, SharedData.PiratesKilled);
            Assert.Equal(2, SharedData.TrapsDamaged);
            Assert.Equal(3, SharedData.FailsCounter);
            Assert.Equal(0, SharedData.LevelCoinsCount);
            Assert.Equal(0, SharedData.LevelPiratesKilled);
        }

        [Fact]
        public void ResetOnANewPackageStartsFromZero()
        {
            SharedData.PiratesKilled = 9;

            // A package with nothing saved resets the total to 0.
            SharedData.Reset(new DataPackage());

            Assert.Equal(0, SharedData.PiratesKilled);
        }
    }
}
