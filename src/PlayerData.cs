using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Orbital_Arena
{
    /// <summary>
    /// Per-player record of controller, gamer profile, name and gamepad state.
    /// </summary>
    class PlayerData // This class represents a player
    {
        public PlayerIndex ControllerIndex; // Which controller do I want?
        public Gamer Gamer; // Who is this person - is this a person, or AI?
        public bool WasConnected; // Was the player already connected?

        /// <summary>
        /// Holding both this frame's and the last frame's pad state lets a press be detected as a
        /// change between them.
        /// </summary>
        public GamePadState GPS; // To detect button states better
        public GamePadState PGPS; // To detect button states better

        public string Name; // For Storing Player Names

        public bool UsingTempProfile; // If they are using a temporary profile

        public PlayerData()
		{

		}
     }
}
