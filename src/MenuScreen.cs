#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
#endregion

namespace Orbital_Arena
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, left and right to change it, or
    /// cancel to back out of the screen.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        List<MenuEntry> menuEntries = new List<MenuEntry>();

        /// <summary>
        /// Index of the selected entry; the screens' Draw switches read it to pick their info
        /// text.
        /// </summary>
        protected int selectedEntry = 0;

        // Added to the position of the entry column.
        Vector2 offset;

        #endregion

        #region Properties


        /// <summary>
        /// Gets the list of menu entries, so derived classes can add
        /// or change the menu contents.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }


        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen()
            : this(Vector2.Zero)
        {
        }


        /// <summary>
        /// Constructor that moves the entry column by offset.
        /// </summary>
        public MenuScreen(Vector2 offset)
        {
            this.offset = offset;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu. A menu with no entries leaves its input alone.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (menuEntries.Count == 0)
                return;

            // Move to the previous menu entry, wrapping to the last.
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Move to the next menu entry, wrapping to the first.
            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                menuEntries[selectedEntry].OnSelectEntry(playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
            else if (input.IsMenuLeft(ControllingPlayer, out playerIndex))
            {
                menuEntries[selectedEntry].OnEntryLeft(playerIndex);
            }
            else if (input.IsMenuRight(ControllingPlayer, out playerIndex))
            {
                menuEntries[selectedEntry].OnEntryRight(playerIndex);
            }
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the menu and lays the entries out as a column on the left, which slides
        /// into place as the screen transitions on and off.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Squaring the position eases the slide, which comes in from the left and goes off to
            // the right.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            Vector2 position = new Vector2(250, 244) + offset;

            if (ScreenState == ScreenState.TransitionOn)
                position.X -= transitionOffset * 256;
            else
                position.X += transitionOffset * 512;

            for (int i = 0; i < menuEntries.Count; i++)
            {
                menuEntries[i].Update(this, IsActive && i == selectedEntry, gameTime);

                menuEntries[i].Position = position;

                position.Y += menuEntries[i].GetHeight(this);
            }
        }


        /// <summary>
        /// Draws the menu entries.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.SpriteBatch.Begin();

            for (int i = 0; i < menuEntries.Count; i++)
            {
                menuEntries[i].Draw(this, IsActive && i == selectedEntry, gameTime);
            }

            ScreenManager.SpriteBatch.End();
        }


        #endregion
    }
}
