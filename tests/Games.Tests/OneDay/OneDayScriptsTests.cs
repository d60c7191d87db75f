/*
 * Drives the OneDay script functions through one ScriptFacade by name, reading each result either
 * from the return value or from the named out values the facade fills. The facade is built once
 * for the class, right after OneDayRegistrator registers the functions. All tests share it and the
 * static game state behind it (OneDayData.Shared, Stat.Shared), so each test calls Reset first.
 * Some tests skip the script calls and push stats straight through Stat.Shared.Update, or set the
 * step directly, to reach a case quickly. The "OneDay" collection keeps xUnit from running these
 * tests in parallel with each other, since they share that state.
 */
using System.Collections.Generic;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.ScriptFunctions;
using OneDay;
using OneDay.Container;
using Xunit;

namespace Games.Tests.OneDay
{
    /// <summary>
    /// Plays OneDay as the engine does: the registrator hands the script functions over, and every
    /// call goes through ScriptFacade by name, on the data shipped with the part.
    /// </summary>
    [Collection("OneDay")]
    public class OneDayScriptsTests
    {
        /// <summary>
        /// A static initializer, so registration and the data load run once, on first use of the
        /// class.
        /// </summary>
        private static readonly ScriptFacade Facade = Start();

        private static ScriptFacade Start()
        {
            new OneDayRegistrator().Register();
            return new ScriptFacade(new DataPackage());
        }

        /// <summary>
        /// For functions that answer through their return value; the out values are dropped.
        /// </summary>
        private static object Call(string name, params object[] args) => Facade.Call(name, args, out _);

        /// <summary>
        /// For functions that answer through named out values; the return value is dropped.
        /// </summary>
        private static Dictionary<string, object> Outs(string name, params object[] args)
        {
            Facade.Call(name, args, out var outs);
            return outs;
        }

        /// <summary>
        /// The cast expects GetStat to put a boxed int under the name; an unknown name throws
        /// KeyNotFoundException.
        /// </summary>
        private static int StatOf(string name) => (int)Outs("GetStat")[name];

        /// <summary>
        /// Asks a question of the fraction and presses the button that shows the wanted answer.
        /// Returns whether the yes answer was shown on the no button.
        /// </summary>
        private static bool Answer(string select, bool yes)
        {
            Call(select);
            var shown = Outs("GetQuestion");
            var question = OneDayData.Shared.CurrentAction.Question;
            // The buttons are swapped when the yes button's text does not start with the yes
            // answer.
            var inverted = !((string)shown["yes"]).StartsWith(question.YesAnswer);
            // Picks the button that carries the wanted answer: yes with no swap gives "True", yes
            // with a swap gives "False", and no with a swap gives "True".
            Call("HandleAnswer", (yes != inverted).ToString());
            return inverted;
        }

        [Fact]
        public void TheButtonShowingTheYesAnswerAppliesTheYesPointsOnEitherSide()
        {
            // The button order is random, so up to 64 rounds are played until both orders have
            // been seen.
            var seen = new HashSet<bool>();
            for (var i = 0; i < 64 && seen.Count < 2; i++)
            {
                Call("Reset");
                seen.Add(Answer("SelectParents", true));

                // In either order, the yes answer must add to parents alone: 11 points, shown as a
                // delta of "1".
                Assert.Equal(11, StatOf("parents"));
                Assert.Equal("1", Outs("GetDeltaFormatted")["parents"]);
                var affected = Outs("GetAffectedFractions");
                Assert.True((bool)affected["parents"]);
                Assert.False((bool)affected["friends"]);
            }
            // Fails if 64 rounds never showed one of the two orders.
            Assert.Equal(2, seen.Count);
        }

        [Fact]
        public void AScoreOutOfItsBandFailsTheGameWithItsEnding()
        {
            Call("Reset");
            Assert.False((bool)Call("IsFailed"));

            // Studies down by 10 puts the score outside its band.
            Stat.Shared.Update(new StatParams { Studies = -10 });
            Assert.True((bool)Call("IsFailed"));
            Assert.Equal("Вас отчислили из школы.", Outs("GetFailedMessage")["message"]);

            // Money is left at -1 while studies stays low, and the expected message changes, so
            // the bankrupt ending takes precedence.
            Stat.Shared.Update(new StatParams { Money = -Stat.Shared.CurrentParams.Money - 1 });
            Assert.Equal("Вы банкрот!", Outs("GetFailedMessage")["message"]);
        }

        [Fact]
        public void AnInfosecChainRunsFromIntroToQuestionOnTheNinthStepOnceForEachChain()
        {
            Call("Reset");
            Assert.False((bool)Call("HasInfoSec"));
            // Jumps straight to the ninth step, where the chains start.
            OneDayData.Shared.Step = 9;

            var intros = new HashSet<string>();
            while ((bool)Call("HasInfoSec"))
            {
                intros.Add((string)Call("GetIsIntro"));
                var shown = Outs("GetIsQuestion");
                var question = OneDayData.Shared.CurrentIsAction.Question;
                Assert.Equal(question.Question, shown["phrase"]);
                Assert.Equal(question.WhoWrites, shown["who"]);
                var money = StatOf("money");

                // Always gives the yes answer, found by checking which button shows it; it must
                // pay 50 money and set the yes helper text.
                Call("HandleAnswer", (shown["yes"].Equals(question.YesAnswer)).ToString());

                Assert.Equal(money + 50, StatOf("money"));
                Assert.Equal(question.YesHelper, Call("GetInfosecHelper"));
                Assert.False((bool)Call("HasInfoSec"));
            }
            // The sorted set ignores the order in which the chains came; each of the two intros
            // must appear.
            Assert.Equal(new[] { "Вам пишет незнакомец.", "Пришло письмо от школы." }, new SortedSet<string>(intros));
        }

        [Fact]
        public void ARandomEventComesForTheCurrentPlaceFromTheThirdCallOn()
        {
            Call("Reset");
            Assert.False((bool)Call("HasAnyEvent"));
            // Right after Reset, the first two checks never bring an event.
            Assert.False((bool)Call("HasAnyEvent"));
            var calls = 0;
            // Capped at 64 calls, so an event that never comes fails the test instead of hanging
            // it.
            while (!(bool)Call("HasAnyEvent"))
                Assert.True(++calls < 64);

            var shown = Outs("GetAnyEvent");
            Assert.Contains(shown["phrase"], new[] { "Внезапная контрольная!", "Класс выиграл конкурс." });
            // The event must have moved its fraction's stat away from 10.
            Assert.NotEqual(10, shown["fraction"].Equals("Учеба") ? StatOf("studies") : StatOf("classmates"));
            // A second read finds nothing: the event is used up once shown.
            Assert.Null(Outs("GetAnyEvent")["phrase"]);
        }

        [Fact]
        public void AStatAtItsLimitBringsThatFractionsLimiter()
        {
            Call("Reset");
            // Parents down by 6 reaches that stat's limit; after the limiter, parents is expected
            // at 3.
            Stat.Shared.Update(new StatParams { Parents = -6 });

            Assert.True((bool)Call("HasAnyEvent"));
            var shown = Outs("GetAnyEvent");

            Assert.Equal("Родители", shown["fraction"]);
            Assert.Equal("Родители с вами не разговаривают.", shown["phrase"]);
            Assert.Equal(3, StatOf("parents"));
        }

        [Fact]
        public void AReactionWaitsForItsPlaceAndTheDayMovesHomeOnTheFifthStep()
        {
            Call("Reset");
            Answer("SelectParents", true);
            Assert.Equal("Ход: 2", Outs("GetDailyInfo")["step"]);
            // After one answer the call to the parents is not yet answered by a reaction, because
            // the place has not changed.
            Assert.False((bool)Call("HasAnyEvent"));

            var money = StatOf("money");
            // Three more answers reach step 5, when the day moves home and the parents' reaction
            // comes: parents 13, money down 100.
            for (var i = 0; i < 3; i++)
                Answer("SelectStudies", true);

            Assert.Equal("Ход: 5", Outs("GetDailyInfo")["step"]);
            Assert.True((bool)Call("HasAnyEvent"));
            var shown = Outs("GetAnyEvent");
            Assert.Equal("Мама рада, что вы позвонили.", shown["phrase"]);
            Assert.Equal(13, StatOf("parents"));
            Assert.Equal(money - 100, StatOf("money"));
        }

        [Fact]
        public void ParentsPayOnTheEighthStepWhenTheyAreContent()
        {
            Call("Reset");
            // Parents are raised to keep them content and money raised by 1000, before six answers
            // that alternate yes and no.
            Stat.Shared.Update(new StatParams { Parents = 4, Money = 1000 });
            for (var i = 0; i < 6; i++)
                Answer("SelectFriends", i % 2 == 0);
            // Money is read at step 7, so the assert below measures only what the eighth step
            // adds.
            var money = StatOf("money");

            Answer("SelectFriends", true);

            var info = Outs("GetDailyInfo");
            Assert.Equal("Ход: 8", info["step"]);
            Assert.Equal("Родители дали денег на карманные расходы (200)", info["message"]);
            Assert.Equal(money + 200, StatOf("money"));
        }

        [Fact]
        public void APayoffIsOfferedAndAcceptedOnlyWhenItCanBePaid()
        {
            Call("Reset");
            // Friends down by 10 and money set to exactly 299, one short of the 300 price.
            Stat.Shared.Update(new StatParams { Friends = -10, Money = -Stat.Shared.CurrentParams.Money + 299 });
            Assert.True((bool)Call("NeedPayoff"));
            Assert.Equal("Угостить друзей пиццей за 300?", Call("GetPayOffMessage"));
            Assert.False((bool)Call("CanPayoff"));

            // One more brings money to the 300 the payoff costs.
            Stat.Shared.Update(new StatParams { Money = 1 });
            Assert.True((bool)Call("CanPayoff"));
            Call("AcceptPayoff");

            // Accepting spends all 300, leaving money at 0, and friends at 4.
            Assert.Equal(4, StatOf("friends"));
            Assert.Equal(0, StatOf("money"));
            Assert.False((bool)Call("NeedPayoff"));
        }

        [Fact]
        public void AMissionIsCompletedAfterItsStepsAndTheNextOneIsSet()
        {
            Call("Reset");
            Assert.Equal("1", Outs("GetMissionInfo")["level"]);

            // The first mission takes two checks: false, then true.
            Assert.False((bool)Call("CheckMissionCompletion"));
            Assert.True((bool)Call("CheckMissionCompletion"));

            Assert.Equal(500, StatOf("money"));
            Assert.Equal("2", Outs("GetMissionInfo")["level"]);
            Assert.False((bool)Call("CheckMissionCompletion"));
        }

        [Fact]
        public void TheLastMissionStaysSetOnceCompletedAndResetStartsAtTheFirst()
        {
            Call("Reset");
            Call("CheckMissionCompletion");
            Assert.True((bool)Call("CheckMissionCompletion"));
            // The second mission completes only once money has been raised by 200.
            Stat.Shared.Update(new StatParams { Money = 200 });
            Assert.True((bool)Call("CheckMissionCompletion"));
            Assert.Equal("3", Outs("GetMissionInfo")["level"]);

            // The third mission takes four checks; when it completes, the level stays at 3.
            for (var i = 0; i < 3; i++)
                Assert.False((bool)Call("CheckMissionCompletion"));
            Assert.True((bool)Call("CheckMissionCompletion"));
            Assert.Equal("3", Outs("GetMissionInfo")["level"]);

            // Reset brings the missions back to level 1.
            Call("Reset");
            Assert.Equal("1", Outs("GetMissionInfo")["level"]);
        }
    }
}
