/*
 * Polls up to four gamepads once per frame and answers "was this pressed just now" questions for
 * menus and play. Update copies each pad's current state into the previous slot before reading the
 * new state. IsNewButtonPress reports a press when a button is down now but was up in the previous
 * frame. The menu helpers map actions such as select, cancel, move and pause onto one or two
 * buttons through that check. Passing a null player checks every pad in turn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
namespace Orbital_Arena
{
    public class InputState
    {
        public const int MaxInputs = 4;
        /// <summary>
        /// Indexed by (int)PlayerIndex, from 0 for One to 3 for Four.
        /// </summary>
        public readonly GamePadState[] CurrentGamePadStates;
        public readonly GamePadState[] LastGamePadStates;
        /// <summary>
        /// Once a pad is seen connected its flag stays true, because nothing here clears it.
        /// </summary>
        public readonly bool[] GamePadWasConnected;
        public InputState()
        {
            CurrentGamePadStates = new GamePadState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];
            GamePadWasConnected = new bool[MaxInputs];
        }
        /// <summary>
        /// Call exactly once per frame before any query. A second call in the same frame copies the
        /// current state into the previous slot, so every pending new press would read as already
        /// held.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                // The old current state must move to the previous slot before the new state is
                // read, or the edge test in IsNewButtonPress would compare a state with itself.
                LastGamePadStates[i] = CurrentGamePadStates[i];
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }
        }
        /// <summary>
        /// With a player given, only that pad is tested. With null, pads One to Four are tried in
        /// order and the first press wins, and playerIndex names that pad. If none pressed,
        /// playerIndex is left as Four, the last pad tried.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer,
                                     out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;
                int i = (int)playerIndex;
                return (CurrentGamePadStates[i].IsButtonDown(button) &&
                        LastGamePadStates[i].IsButtonUp(button));
            }
            else
            {
                // The || short-circuits, so a press on pad One stops the search and pad Two's
                // press in the same frame is not reported.
                return (IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
        }
        public bool IsMenuSelect(PlayerIndex? controllingPlayer,
                                 out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex);
        }
        public bool IsGameStart(PlayerIndex? controllingPlayer,
                                out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }
        public bool IsMenuCancel(PlayerIndex? controllingPlayer,
                                 out PlayerIndex playerIndex)
        {
            // When B is not newly pressed the second call runs and overwrites playerIndex. Back
            // counts as cancel here and also as pause in IsPauseGame.
            return IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }
        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            // Up and down discard which pad pressed, since callers only need to know that a move
            // happened.
            return IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }
        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            // Back or Start, either of them newly pressed.
            return IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }
        public bool IsMenuRight(PlayerIndex? controllingPlayer,
                                 out PlayerIndex playerIndex)
        {
            // Either the d-pad or the left thumbstick pushed past its digital threshold counts as
            // a move.
            return IsNewButtonPress(Buttons.DPadRight, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickRight, controllingPlayer, out playerIndex);
        }
        public bool IsMenuLeft(PlayerIndex? controllingPlayer,
                                out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.DPadLeft, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickLeft, controllingPlayer, out playerIndex);
        }
    }
}
