/*
 * Holds three read-only strings for an ending, a fraction name plus min and max values, kept as
 * text with no parsing or range check.
 */
using System.Diagnostics;



namespace OneDay.Model
{
    public class EndingModel
    {
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        private string _fraction;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        private string _min;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        private string _max;

        public string Fraction => this._fraction;

        public string Min => this._min;

        public string Max => this._max;
    }
}
