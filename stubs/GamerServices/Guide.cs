// Stand-in for XNA's Guide (the Xbox overlay for sign-in and the marketplace), which MonoGame does
// not have. No overlay is ever shown, there is no Live service, and the marketplace sells nothing.
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        static readonly string[] padNames = { "One", "Two", "Three", "Four" };

        /// <summary>
        /// Nothing is ever bought here, so the game runs as a trial. Only a test sets this.
        /// </summary>
        public static bool IsTrialMode { get; set; } = true;

        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// There is no marketplace to buy from, so the game stays in trial mode.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        /// <summary>
        /// Signs a local profile, named after its pad, in on each connected pad that has none, at
        /// most paneCount of them. Live profiles do not exist here, so onlineOnly signs in nobody.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (onlineOnly)
                return;
            for (int i = 0; i < padNames.Length && paneCount > 0; i++)
            {
                PlayerIndex pad = (PlayerIndex)i;
                if (GamePad.GetState(pad).IsConnected && Gamer.SignedInGamers[pad] == null)
                {
                    Gamer.SignedInGamers.Add(new SignedInGamer("Player " + padNames[i], pad));
                    paneCount--;
                }
            }
        }

        /// <summary>
        /// Signs the profile on that pad out, as a player does through the Guide.
        /// </summary>
        public static void SignOut(PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            if (gamer == null)
                return;
            Gamer.SignedInGamers.Remove(gamer);
            SignedInGamer.OnSignedOut(gamer);
        }
    }
}
