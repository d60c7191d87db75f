/*
 * Holds read-only text for a limiter entry: the limiter string, per-fraction strings for partner,
 * classmates, parents, friends, studies and money, a fraction name and a question. It mirrors
 * EventModel's members with Limiter in place of Place. It implements IStats, IPhrase and
 * IFraction, but not IPlace.
 */
using System.Diagnostics;

namespace OneDay.Model
{
    public class LimiterModel : KeyEntityModel, IStats, IPhrase, IFraction
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _limiter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _partner;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _classmates;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _parents;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _friends;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _studies;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _money;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _fraction;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _question;

        /// <summary>
        /// Returns the stored string unchanged, which is null if the field was never assigned.
        /// </summary>
        public string Limiter => this._limiter;

        public string Partner => this._partner;

        public string Classmates => this._classmates;

        public string Parents => this._parents;

        public string Friends => this._friends;

        public string Studies => this._studies;

        public string Money => this._money;

        public string Fraction => this._fraction;

        public string Question => this._question;
    }
}
