using System.Diagnostics;

namespace OneDay.Model
{
    /// <summary>
    /// Key is read-only here, and nothing in this class assigns _key.
    /// </summary>
    public abstract class KeyEntityModel
    {
        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _key;

        public string Key => this._key;
    }
}
