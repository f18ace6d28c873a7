#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Orbital_Arena
{
	/// <summary>
	/// Helper class represents a single entry in a MenuScreen. By default this
	/// just draws the entry text string, but it can be customized to display menu
	/// entries in different ways. This also provides an event that will be raised
	/// when the menu entry is selected.
	/// </summary>
	class MenuEntry
	{
		#region Fields

		/// <summary>
		/// The text rendered for this entry.
		/// </summary>
		string text;

		/// <summary>
		/// Tracks a fading selection effect on the entry.
		/// </summary>
		/// <remarks>
		/// The entries transition out of the selection effect when they are deselected.
		/// </remarks>
		float selectionFade;

		/// <summary>
		/// The position at which the entry is drawn. This is set by the MenuScreen
		/// each frame in Update.
		/// </summary>
		Vector2 position;

        /// <summary>
        /// Recomputed every Draw from the trial state and transition alpha, so it holds no lasting
        /// value.
        /// </summary>
        Color color;

        //Used to tell if it is a trial version disabled option
        bool TrialType;

		#endregion

		#region Properties


		/// <summary>
		/// Gets or sets the text of this menu entry.
		/// </summary>
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		/// <summary>
		/// Gets or sets the position at which to draw this menu entry.
		/// </summary>
		public Vector2 Position
		{
			get { return position; }
			set { position = value; }
		}


		#endregion

		#region Events


		/// <summary>
		/// Event raised when the menu entry is selected.
		/// </summary>
		public event EventHandler<PlayerIndexEventArgs> Selected;

		/// <summary>
		/// Method for raising the Selected event.
		/// </summary>
		protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
		{
			if (Selected != null)
				Selected(this, new PlayerIndexEventArgs(playerIndex));
		}

		#endregion

        /// <summary>
        /// Raised when left or right is pressed on this entry, for entries that cycle through
        /// values.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Left;

        public event EventHandler<PlayerIndexEventArgs> Right;
        
        //New methods for pressing left or right
        protected internal virtual void OnEntryLeft(PlayerIndex playerIndex)
        {
            if (Left != null)
                Left(this, new PlayerIndexEventArgs(playerIndex));
        }

        protected internal virtual void OnEntryRight(PlayerIndex playerIndex)
        {
            if (Right != null)
                Right(this, new PlayerIndexEventArgs(playerIndex));
        }

		#region Initialization

		/// <summary>
		/// Pulse state for the highlight; each entry keeps its own, so the pulse resumes where it
		/// stopped when the entry is reselected.
		/// </summary>
		float FadeLevel = .5f;
		float FadeIncrement = .01f;

		/// <summary>
		/// Constructs a new menu entry with the specified text.
		/// </summary>
		public MenuEntry(string text)
		{
			this.text = text;
            TrialType = false;
		}

        /// <summary>
        /// Trialtype true marks an entry locked in trial mode; it only affects the colour here, and
        /// blocking the action is left to the Selected handler.
        /// </summary>
        public MenuEntry(string text, bool Trialtype)
        {
            this.text = text;
            TrialType = Trialtype;
        }

        #endregion

		#region Update and Draw

		

		/// <summary>
		/// Updates the menu entry.
		/// </summary>
		public virtual void Update(MenuScreen screen, bool isSelected,
														GameTime gameTime)
		{
			// When the menu selection changes, entries gradually fade between
			// their selected and deselected appearance, rather than instantly
			// popping to the new state.
			float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

			if (isSelected)
				selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
			else
				selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
		}


		/// <summary>
		/// Draws the menu entry. This can be overridden to customize the appearance.
		/// </summary>
		public virtual void Draw(MenuScreen screen, bool isSelected,
														GameTime gameTime)
		{
			// Modify the alpha to fade text out during transitions.

            if (TrialType && Guide.IsTrialMode) //Display Different Color
                color = Color.SlateGray;
            else
                color = Color.White;


            // Multiplying the colour scales all channels, so text fades toward transparent during
            // screen transitions.
            color *= screen.TransitionAlpha;

            ScreenManager ScreenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Texture2D Entry = ScreenManager.EntrySelector;

            // The highlight starts 38 pixels left of the text and is as tall as the text's
            // measured height.
            Rectangle HighLight = new Rectangle ((int)position.X-38, (int)position.Y, Entry.Width + 20, (int)font.MeasureString(text).Y);
            if (isSelected)
            {
                // Steps once per Draw call, not by elapsed time, so the pulse speed follows the
                // frame rate.
                FadeLevel += FadeIncrement;

                // Reverses direction at the ends so FadeLevel swings between about 0.2 and 1.
                if(FadeLevel >= 1)
                    FadeIncrement *= -1;
                if(FadeLevel <= .2f)
                    FadeIncrement *= -1;

                spriteBatch.Draw(Entry,HighLight,null, color * FadeLevel,0,Vector2.Zero,SpriteEffects.None,0);
            }

			spriteBatch.DrawString(font, text, position, color, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
		}


		/// <summary>
		/// Queries how much space this menu entry requires.
		/// </summary>
		public virtual int GetHeight(MenuScreen screen)
		{
			return screen.ScreenManager.Font.LineSpacing;
		}


		/// <summary>
		/// Queries how wide the entry is, used for centering on the screen.
		/// </summary>
		public virtual int GetWidth(MenuScreen screen)
		{
			return (int)screen.ScreenManager.Font.MeasureString(Text).X;
		}

		#endregion
	}
}
