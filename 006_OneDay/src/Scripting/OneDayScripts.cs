/*
 * Exposes the game's state and actions to the Moon scripting layer as attributed methods on one
 * shared instance. The stat readers copy values from Stat.Shared into out parameters or strings:
 * either the running totals (CurrentParams) or the change applied by the last Stat.Update
 * (CurrentDelta). Most other methods forward to OneDayData.Shared for questions, payoffs,
 * missions, events and resets. The Select methods set OneDayData.Shared.CurrentAction to a
 * SimpleAction naming one fraction. The class keeps no game state of its own, so every result
 * depends on what those two shared objects hold at call time.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.ScriptFunctions;
using OneDay.Container;
using OneDay.Helpers;
using OneDay.Model;

namespace OneDay.Scripting
{
    [GenerateReflection]
    public class OneDayScripts : IDataPackageReference, IScriptFacadeReference
    {
        /// <summary>
        /// Every member reads or writes the static Stat.Shared and OneDayData.Shared, so creating
        /// further instances would not give them separate state.
        /// </summary>
        public static readonly OneDayScripts Instance = new OneDayScripts();

        #region IDataPackageReference implementation

        public DataPackage DataPackage { get; set; }

        #endregion

        #region IScriptFacadeReference implementation

        public ScriptFacade ScriptFacade { get; set; }

        #endregion


        [MoonDisplayName("GetStat")]
        [MoonDescription("GetStat description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        [MoonGraphNode(MoonGraphNodeType.ShowAction)]
        public void GetStat(out int parents, out int friends, out int classmates, out int partner,
            out int studies, out int popularity, out int money)
        {
            // Reads the running totals; the ints are copied at call time, so a later Stat.Update
            // does not change values the caller already received.
            var stat = Stat.Shared.CurrentParams;

            parents = stat.Parents;
            partner = stat.Partner;
            friends = stat.Friends;
            classmates = stat.ClassMates;
            studies = stat.Studies;
            popularity = stat.Popularity;
            money = stat.Money;
        }


        [MoonDisplayName("GetDelta")]
        [MoonDescription("GetDelta description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        [MoonGraphNode(MoonGraphNodeType.ShowAction)]
        public void GetDelta(out int parents, out int friends, out int classmates, out int partner,
            out int studies, out int popularity, out int money)
        {
            // CurrentDelta is only the last delta passed to Stat.Update, not the change since the
            // start. It is all zeros after Stat.Reset, and all 10s before any update because of
            // the Stat constructor.
            var stat = Stat.Shared.CurrentDelta;

            parents = stat.Parents;
            partner = stat.Partner;
            friends = stat.Friends;
            classmates = stat.ClassMates;
            studies = stat.Studies;
            popularity = stat.Popularity;
            money = stat.Money;
        }

        [MoonDisplayName("GetDeltaFormatted")]
        [MoonDescription("GetDeltaFormatted description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        [MoonGraphNode(MoonGraphNodeType.ShowAction)]
        public void GetDeltaFormatted(out string parents, out string friends, out string classmates,
            out string partner,
            out string studies, out string popularity, out string money)
        {
            // Same source as GetDelta, but each value goes through StringHelper.Formatted, so the
            // text follows that helper rather than a fixed format here.
            var stat = Stat.Shared.CurrentDelta;

            parents = StringHelper.Formatted(stat.Parents);
            partner = StringHelper.Formatted(stat.Partner);
            friends = StringHelper.Formatted(stat.Friends);
            classmates = StringHelper.Formatted(stat.ClassMates);
            studies = StringHelper.Formatted(stat.Studies);
            popularity = StringHelper.Formatted(stat.Popularity);
            money = StringHelper.Formatted(stat.Money);
        }

        [MoonDisplayName("GetStatFormatted")]
        [MoonDescription("GetStatFormatted description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        [MoonGraphNode(MoonGraphNodeType.ShowAction)]
        public void GetStatFormatted(out string parents, out string friends, out string classmates,
            out string partner,
            out string studies, out string popularity, out string money)
        {
            // Pairs each total with the last delta, e.g. Parents 7 after a delta of -3 gives "7
            // (-3)". A delta of 2 on 12 gives "12 (2)" with no plus sign, because plain int
            // formatting is used.
            var stat = Stat.Shared.CurrentParams;
            var delta = Stat.Shared.CurrentDelta;

            parents = string.Format("{0} ({1})", stat.Parents, delta.Parents);

            partner = string.Format("{0} ({1})", stat.Partner, delta.Partner);

            friends = string.Format("{0} ({1})", stat.Friends, delta.Friends);

            classmates = string.Format("{0} ({1})", stat.ClassMates, delta.ClassMates);

            studies = string.Format("{0} ({1})", stat.Studies, delta.Studies);

            popularity = string.Format("{0} ({1})", stat.Popularity, delta.Popularity);

            money = string.Format("{0} ({1})", stat.Money, delta.Money);
        }


        [MoonDisplayName("GetInfosecHelper")]
        [MoonDescription("GetInfosecHelper description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        [MoonGraphNode(MoonGraphNodeType.ShowAction)]
        public string GetInfosecHelper()
        {
            // Returns whatever OneDayData.Shared produces, with no change or caching here.
            return OneDayData.Shared.GetInfoSecHelper();
        }

        [MoonDisplayName("HasInfoSec")]
        [MoonDescription("HasInfoSec description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public bool HasInfoSec()
        {
            // Result reflects OneDayData.Shared at the moment of the call.
            return OneDayData.Shared.HasInfoSec();
        }

        [MoonDisplayName("GetIsIntro")]
        [MoonDescription("GetIsIntro description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public string GetIsIntro()
        {
            return OneDayData.Shared.GetISIntro();
        }

        [MoonDisplayName("GetIsQuestion")]
        [MoonDescription("GetIsQuestion description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        [MoonGraphNode(MoonGraphNodeType.ShowAction)]
        public void GetIsQuestion(out string phrase, out string who, out string where, out string yes, out string no)
        {
            // The five outputs are filled directly by OneDayData.Shared.GetIsQuestion in the same
            // order, so the node's outputs match that method's parameters one to one.
            OneDayData.Shared.GetIsQuestion(out phrase, out who, out where, out yes, out no);
        }

        [MoonDisplayName("GetQuestion")]
        [MoonDescription("GetQuestion description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        [MoonGraphNode(MoonGraphNodeType.ShowAction)]
        public void GetQuestion(out string phrase, out string fraction, out string yes, out string no)
        {
            // Passes all four outputs straight through, so phrase, fraction and both answer texts
            // come from the same OneDayData call.
            OneDayData.Shared.GetQuestion(out phrase, out fraction, out yes, out no);
        }

        [MoonDisplayName("SelectParents")]
        [MoonDescription("SelectParents description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public void SelectParents()
        {
            // Replaces any previous CurrentAction with a new SimpleAction whose Fraction is the
            // parents label. The other Select methods differ only in the label, and none exists
            // for money or popularity.
            OneDayData.Shared.CurrentAction = new SimpleAction() {Fraction = "Родители"};
        }

        [MoonDisplayName("SelectPartner")]
        [MoonDescription("SelectPartner description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public void SelectPartner()
        {
            // Same pattern as SelectParents, with the partner label.
            OneDayData.Shared.CurrentAction = new SimpleAction() {Fraction = "Партнер"};
        }

        [MoonDisplayName("SelectFriends")]
        [MoonDescription("SelectFriends description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public void SelectFriends()
        {
            // Same pattern, with the friends label.
            OneDayData.Shared.CurrentAction = new SimpleAction() {Fraction = "Друзья"};
        }

        [MoonDisplayName("SelectStudies")]
        [MoonDescription("SelectStudies description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public void SelectStudies()
        {
            // Same pattern, with the studies label.
            OneDayData.Shared.CurrentAction = new SimpleAction() {Fraction = "Учеба"};
        }

        [MoonDisplayName("SelectClassmates")]
        [MoonDescription("SelectClassmates description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public void SelectClassmates()
        {
            // Same pattern, with the classmates label.
            OneDayData.Shared.CurrentAction = new SimpleAction() {Fraction = "Одноклассники"};
        }

        [MoonDisplayName("Reset")]
        [MoonDescription("Reset description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public void Reset()
        {
            // Only OneDayData.Shared.Reset is called here; this method does not itself call
            // Stat.Shared.Reset.
            OneDayData.Shared.Reset();
        }

        [MoonDisplayName("IsFailed")]
        [MoonDescription("IsFailed description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public bool IsFailed()
        {
            // Becomes true once any total leaves its allowed range, e.g. Friends reaching 20 or 0,
            // or Money falling below 0; the bounds live in Stat.IsFailed.
            return Stat.Shared.IsFailed;
        }

        [MoonDisplayName("GetAffectedFractions")]
        [MoonDescription("GetAffectedFractions description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        [MoonGraphNode(MoonGraphNodeType.ShowAction)]
        public void GetAffectedFractions(out bool friends, out bool parents, out bool partner, out bool classmates,
            out bool studies, out bool money)
        {
            // Six flags are forwarded, and popularity has none, unlike the seven values returned
            // by GetStat.
            OneDayData.Shared.GetAffectedFractions(out friends, out parents, out partner, out classmates, out studies,
                out money);
        }

        [MoonDisplayName("GetFailedMessage")]
        [MoonDescription("GetFailedMessage description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        [MoonGraphNode(MoonGraphNodeType.ShowAction)]
        public void GetFailedMessage(out string message)
        {
            // The message comes from OneDayData.Shared; this method only wraps it in an out
            // parameter for the graph.
            message = OneDayData.Shared.GetFailedMessage();
        }

        [MoonDisplayName("GetDailyInfo")]
        [MoonDescription("GetDailyInfo description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        [MoonGraphNode(MoonGraphNodeType.ShowAction)]
        public void GetDailyInfo(out string step, out string message)
        {
            // The step number is put after a fixed text label, e.g. step 3 gives that label
            // followed by 3. The daily message is passed through unchanged.
            step = $"Ход: {OneDayData.Shared.Step}";
            message = OneDayData.Shared.DailyMessage;
        }

        [MoonDisplayName("HandleAnswer")]
        [MoonDescription("HandleAnswer description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public void HandleAnswer(bool yes)
        {
            // yes is true for the positive answer and false for the negative one; what changes as
            // a result is decided by OneDayData.Shared.AnswerClicked.
            OneDayData.Shared.AnswerClicked(yes);
        }

        [MoonDisplayName("AcceptPayoff")]
        [MoonDescription("AcceptPayoff description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public void AcceptPayoff()
        {
            // Delegates to OneDayData.Shared.AcceptPayoff; this method neither checks CanPayoff
            // nor NeedPayoff first.
            OneDayData.Shared.AcceptPayoff();
        }

        [MoonDisplayName("CanPayoff")]
        [MoonDescription("CanPayoff description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public bool CanPayoff()
        {
            // Plain pass-through of OneDayData's check.
            return OneDayData.Shared.CanPayoff();
        }

        [MoonDisplayName("NeedPayoff")]
        [MoonDescription("NeedPayoff description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public bool NeedPayoff()
        {
            // Plain pass-through, separate from CanPayoff; neither result is combined here.
            return OneDayData.Shared.NeedPayoff();
        }

        [MoonDisplayName("GetPayOffMessage")]
        [MoonDescription("GetPayOffMessage description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public string GetPayOffMessage()
        {
            // Message text comes straight from OneDayData.Shared.
            return OneDayData.Shared.GetPayOffMessage();
        }

        [MoonDisplayName("CheckMissionCompletion")]
        [MoonDescription("CheckMissionCompletion description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public bool CheckMissionCompletion()
        {
            // Returns OneDayData's verdict unchanged; no stat check happens in this method.
            return OneDayData.Shared.CheckMissionCompletion();
        }

        [MoonDisplayName("GetMissionInfo")]
        [MoonDescription("GetMissionInfo description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        [MoonGraphNode(MoonGraphNodeType.ShowAction)]
        public void GetMissionInfo(out string breifing, out string level)
        {
            // Both values are read from the same CurrentMission.Mission at call time, so they
            // describe one mission.
            breifing = OneDayData.Shared.CurrentMission.Mission.Breifing;
            level = OneDayData.Shared.CurrentMission.Mission.Level;
        }

        [MoonDisplayName("HasAnyEvent")]
        [MoonDescription("HasAnyEvent description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        public bool HasAnyEvent()
        {
            // Pass-through check on OneDayData.Shared.
            return OneDayData.Shared.HasAnyEvent();
        }

        [MoonDisplayName("GetAnyEvent")]
        [MoonDescription("GetAnyEvent description")]
        [MoonCategory("OneDay")]
        [MoonBrowsable(true)]
        [MoonGraphNode(MoonGraphNodeType.ShowAction)]
        public void GetAnyEvent(out string fraction, out string phrase)
        {
            // Fills fraction and phrase through OneDayData.Shared.ShowAnyEvent in one call.
            OneDayData.Shared.ShowAnyEvent(out fraction, out phrase);
        }
    }
}
