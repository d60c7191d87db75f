/*
 * Checks the shared Stat object. Update adds a StatParams delta to the current scores and keeps
 * that delta. Each of six scores that start at 10 fails the run once it moves 10 away, and Money
 * fails only below zero. The file also checks StatParams addition. Every test starts from
 * FreshStat because Stat.Shared is one object for all tests, and the OneDay collection keeps these
 * tests from running in parallel with each other.
 */
using OneDay;
using Xunit;

namespace Games.Tests.OneDay
{
    [Collection("OneDay")]
    public class StatTests
    {
        /// <summary>
        /// Reset brings the six scores back to 10 and the delta to zero but leaves Money as it was,
        /// so tests read Money instead of assuming a start value.
        /// </summary>
        private static Stat FreshStat()
        {
            var stat = Stat.Shared;
            stat.Reset();
            return stat;
        }

        [Fact]
        public void UpdateAddsTheDeltaAndKeepsIt()
        {
            var stat = FreshStat();
            var delta = new StatParams { Parents = -3, Money = 50 };
            var money = stat.CurrentParams.Money;

            stat.Update(delta);

            Assert.Equal(7, stat.CurrentParams.Parents);
            Assert.Equal(10, stat.CurrentParams.Friends);
            Assert.Equal(money + 50, stat.CurrentParams.Money);
            // Same, not Equal: the stat keeps the caller's own object as its current delta.
            Assert.Same(delta, stat.CurrentDelta);
        }

        [Theory]
        [InlineData(-9, false)]
        [InlineData(9, false)]
        [InlineData(-10, true)]
        [InlineData(10, true)]
        public void EachScoreMustStayInsideItsBand(int change, bool failed)
        {
            // From a start of 10, a change of 9 leaves 1 or 19 and passes, while a change of 10
            // reaches 0 or 20 and fails; each score is tried on its own fresh stat.
            foreach (var delta in new[]
            {
                new StatParams { Partner = change }, new StatParams { Friends = change },
                new StatParams { ClassMates = change }, new StatParams { Parents = change },
                new StatParams { Studies = change }, new StatParams { Popularity = change },
            })
            {
                var stat = FreshStat();
                stat.Update(delta);
                Assert.Equal(failed, stat.IsFailed);
            }
        }

        [Fact]
        public void MoneyFailsOnlyBelowZeroAndSurvivesAReset()
        {
            var stat = FreshStat();
            // Bringing Money to exactly zero still passes; one unit further down fails.
            stat.Update(new StatParams { Money = -stat.CurrentParams.Money });
            Assert.False(stat.IsFailed);

            stat.Update(new StatParams { Money = -1 });
            Assert.True(stat.IsFailed);

            stat.Reset();
            Assert.Equal(-1, stat.CurrentParams.Money);
            Assert.Equal(10, stat.CurrentParams.Studies);
            Assert.Equal(0, stat.CurrentDelta.Studies);
        }

        [Fact]
        public void AddingMakesANewObjectAndChangesNeitherSide()
        {
            var left = new StatParams(10);
            var right = new StatParams { Money = -15, Parents = 2 };

            var sum = left + right;

            Assert.Equal(-5, sum.Money);
            Assert.Equal(12, sum.Parents);
            Assert.Equal(10, sum.Friends);
            Assert.Equal(10, left.Money);
            Assert.Equal(-15, right.Money);
            Assert.Equal("Л:10,Д:10,О:10,Р:12,У:10,П:10,$:-5", sum.ToString());
        }
    }
}
