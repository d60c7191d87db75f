using System;
using Microsoft.Xna.Framework;

namespace Platformer
{
    /// <summary>
    /// Tells a menu event which player triggered it.
    /// </summary>
    class PlayerIndexEventArgs : EventArgs
    {
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex { get; private set; }
    }
}
