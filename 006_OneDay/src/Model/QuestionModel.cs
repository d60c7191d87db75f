using System.Diagnostics;

namespace OneDay.Model
{
    /// <summary>
    /// A question tied to one fraction, with yes and no answers and a reaction. Its score effects
    /// are stored as text, not numbers, so they must be parsed before being added to scores. There
    /// is no Popularity field, unlike StatParams.
    /// </summary>
    public class QuestionModel : KeyEntityModel, IStats, IPhrase, IAnswer, IFraction
    {
        /// <summary>
        /// The _reaction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _reaction;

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
        /// The _yes answer.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _yesAnswer;

        /// <summary>
        /// The _no answer.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _noAnswer;

        public string Reaction => this._reaction;

        /// <summary>
        /// Score effects are kept as raw strings, and nothing here checks that they are empty or
        /// numeric.
        /// </summary>
        public string Partner => this._partner;

        public string Classmates => this._classmates;

        public string Parents => this._parents;

        public string Friends => this._friends;

        public string Studies => this._studies;

        public string Money => this._money;
    
        /// <summary>
        /// Names the fraction the question belongs to.
        /// </summary>
        public string Fraction => this._fraction;

        /// <summary>
        /// No member of this class assigns any field, so every property returns whatever was put
        /// into its backing field from outside.
        /// </summary>
        public string Question => this._question;

        public string YesAnswer => this._yesAnswer;

        public string NoAnswer => this._noAnswer;
    }
}
