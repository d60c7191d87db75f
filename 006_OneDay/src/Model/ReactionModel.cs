/*
 * An EventModel with one extra read-only string, Id, beside the inherited Key.
 */
using System.Diagnostics;


namespace OneDay.Model
{
    public class ReactionModel : EventModel
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _id;

        public string Id => this._id;

    }
}
