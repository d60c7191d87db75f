/*
 * Holds read-only text for a game event: its place, one string per fraction (partner, classmates,
 * parents, friends, studies, money), a fraction name and a question. These sit alongside the Key
 * inherited from KeyEntityModel, and the class implements IStats, IPhrase, IPlace and IFraction.
 * Each public property returns its private field as is. The fields are marked
 * DebuggerBrowsable(Never), so the debugger shows only the properties and not both copies of each
 * value.
 */
using System.Diagnostics;
namespace OneDay.Model
{
    public class EventModel : KeyEntityModel, IStats, IPhrase, IPlace, IFraction
    {

        /// <summary>
        /// The _place.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _place;

        /// <summary>
        /// The _partner.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _partner;

        /// <summary>
        /// The _classmates.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _classmates;

        /// <summary>
        /// The _parents.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _parents;

        /// <summary>
        /// The _friends.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _friends;

        /// <summary>
        /// The _studies.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _studies;

        /// <summary>
        /// The _money.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _money;

        /// <summary>
        /// The _fraction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _fraction;

        /// <summary>
        /// The _question.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _question;


        /// <summary>
        /// Place is the one member here that LimiterModel lacks, and ReactionModel inherits it
        /// along with the rest.
        /// </summary>
        public string Place => this._place;

        public string Partner => this._partner;

        public string Classmates => this._classmates;

        public string Parents => this._parents;

        public string Friends => this._friends;

        public string Studies => this._studies;

        public string Money => this._money;

        /// <summary>
        /// Fraction is a plain string, not a StatParams, and this class does no parsing of it.
        /// </summary>
        public string Fraction => this._fraction;

        public string Question => this._question;
    }
}
