// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices profiles (Xbox sign-in), which MonoGame
// does not have. There is no Xbox Live here: profiles are local ones that Guide.ShowSignIn makes.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A profile known to the game.
    /// </summary>
    public abstract class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public string Gamertag { get; protected set; }

        /// <summary>
        /// The profiles signed in on this machine, one at most per pad.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }
    }

    /// <summary>
    /// A profile signed in on one pad.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        public PlayerIndex PlayerIndex { get; private set; }
        public bool IsSignedInToLive { get; private set; }
        public bool IsGuest { get; private set; }
        public GamerPrivileges Privileges { get; private set; }

        public static event EventHandler<SignedOutEventArgs> SignedOut;

        internal SignedInGamer(string gamertag, PlayerIndex playerIndex)
        {
            Gamertag = gamertag;
            PlayerIndex = playerIndex;
            // Local profiles are never on Live, so they may not buy anything either.
            IsSignedInToLive = false;
            IsGuest = false;
            Privileges = new GamerPrivileges();
        }

        internal static void OnSignedOut(SignedInGamer gamer)
        {
            if (SignedOut != null)
                SignedOut(null, new SignedOutEventArgs(gamer));
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; }
    }

    /// <summary>
    /// The signed-in profiles in order of sign-in.
    /// </summary>
    public class SignedInGamerCollection
    {
        readonly List<SignedInGamer> gamers = new List<SignedInGamer>();

        public int Count
        {
            get { return gamers.Count; }
        }

        public SignedInGamer this[int index]
        {
            get { return gamers[index]; }
        }

        /// <summary>
        /// The profile signed in on that pad, or null when there is none.
        /// </summary>
        public SignedInGamer this[PlayerIndex playerIndex]
        {
            get { return gamers.Find(g => g.PlayerIndex == playerIndex); }
        }

        internal void Add(SignedInGamer gamer)
        {
            gamers.Add(gamer);
        }

        internal void Remove(SignedInGamer gamer)
        {
            gamers.Remove(gamer);
        }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; private set; }

        public SignedOutEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }
    }
}
