/*
 * Carries the controller that triggered a menu event. The index is fixed in the constructor and
 * exposed read-only, so handlers such as menu selections can act for the pad that chose them.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
#endregion

namespace Orbital_Arena
{
    class PlayerIndexEventArgs : EventArgs
    {
        PlayerIndex playerIndex;

        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
