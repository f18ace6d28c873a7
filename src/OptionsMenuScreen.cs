/*
 * Builds a settings menu of five on/off entries, each of which flips a static flag when either its
 * left or its right event fires. The shared state is the static Music flag here plus the flags on
 * Game. After every toggle, SetMenuEntryText rewrites all five labels from those flags, so the
 * labels always match them. Music also pauses or resumes MediaPlayer, and in trial mode the Retro
 * Mode and Heart Effects entries stay unchanged and show a message box instead. Draw adds a panel
 * whose text depends on which entry is selected.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Orbital_Arena {
    class OptionsMenuScreen : MenuScreen {
        ContentManager Content;
        SpriteBatch spriteBatch;

        MenuEntry  MusicMenuEntry;
        MenuEntry SoundEffectsMenuEntry;
        MenuEntry RetroModeMenuEntry;
        MenuEntry HeartsMenuEntry;
        MenuEntry PowerupMenuEntry;

        /// <summary>
        /// SetMenuEntryText reads this flag and MusicChanged flips it; because it is static, its
        /// value carries over between instances of this screen.
        /// </summary>
        static public bool Music;
        /// <summary>
        /// Set on every Draw: it equals IsActive normally, but holds the opposite of IsActive while
        /// the Guide is visible.
        /// </summary>
        static public bool Active;

        public OptionsMenuScreen()
        {
            // Entries start with empty text because SetMenuEntryText, called just below, fills in
            // all five labels.
            MusicMenuEntry  = new MenuEntry(string.Empty);
            SoundEffectsMenuEntry = new MenuEntry(string.Empty);
            RetroModeMenuEntry = new MenuEntry(string.Empty,true);
            HeartsMenuEntry = new MenuEntry(string.Empty,true);
            PowerupMenuEntry = new MenuEntry(string.Empty);

            SetMenuEntryText();

            // Left and Right go to the same handler, so either direction toggles the setting
            // rather than stepping through values.
            MusicMenuEntry.Left += MusicChanged;
            MusicMenuEntry.Right += MusicChanged;
            SoundEffectsMenuEntry.Left += SoundEffectsChanged;
            SoundEffectsMenuEntry.Right += SoundEffectsChanged;
            RetroModeMenuEntry.Left += RetroModeChanged;
            RetroModeMenuEntry.Right += RetroModeChanged;
            HeartsMenuEntry.Left += HeartsChanged;
            HeartsMenuEntry.Right += HeartsChanged;
            PowerupMenuEntry.Left += PowerupChanged;
            PowerupMenuEntry.Right += PowerupChanged;

            // The order of these adds sets each entry's index, and the cases in Draw rely on it: 0
            // music, 1 sound effects, 2 retro mode, 3 hearts, 4 power-ups.
            MenuEntries.Add(MusicMenuEntry);
            MenuEntries.Add(SoundEffectsMenuEntry);
            MenuEntries.Add(RetroModeMenuEntry);
            MenuEntries.Add(HeartsMenuEntry);
            MenuEntries.Add(PowerupMenuEntry);
        }

        public override void LoadContent() 
        {
            // The manager is created only once, so a later call to LoadContent reuses it.
            if(Content == null)
                Content = new ContentManager(ScreenManager.Game.Services, "Content");

            spriteBatch = ScreenManager.SpriteBatch;
        }

        void SetMenuEntryText()
        {
            MusicMenuEntry.Text = "Music: " + (Music ? "on":"off");
            SoundEffectsMenuEntry.Text = "Sound FX: " + (Game.SoundEffects ? "on":"off");
            RetroModeMenuEntry.Text = "Retro Mode: " + (Game.RetroMode ? "on": "off");
            PowerupMenuEntry.Text = "Power-Ups: " + (Game.Powerups ? "on" : "off");
            HeartsMenuEntry.Text = "Heart Effects: " + (Game.Hearts ? "on" : "off");
        }

        void MusicChanged(object sender, PlayerIndexEventArgs e)
        {
            // The flag flips first, so the check below sees the new value: turning music off
            // pauses playback, and turning it on resumes it.
            Music = !Music;
            if (!Music)
                MediaPlayer.Pause();
            
            else
                MediaPlayer.Resume();

            SetMenuEntryText();
        }

        void SoundEffectsChanged(object sender, PlayerIndexEventArgs e)
        {
            Game.SoundEffects = !Game.SoundEffects;
            SetMenuEntryText();
        }

        void PowerupChanged(object sender, PlayerIndexEventArgs e)
        {
            Game.Powerups = !Game.Powerups;
            SetMenuEntryText();
        }

        void HeartsChanged(object sender, PlayerIndexEventArgs e)
        {
            // In trial mode the flag stays as it is and only the message is shown;
            // SetMenuEntryText still runs and redraws the unchanged label.
            if (Guide.IsTrialMode)
            {
                MessageBoxScreen message = new MessageBoxScreen("Please Unlock Full Game to Enjoy This Effect", false);
                ScreenManager.AddScreen(message, Game.ControllingPlayer);
            }
            else
                Game.Hearts = !Game.Hearts;
            SetMenuEntryText();
        }

        void RetroModeChanged(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode)
            {
                MessageBoxScreen message = new MessageBoxScreen("Please Unlock Full Game to Enjoy This Effect", false);
                ScreenManager.AddScreen(message, Game.ControllingPlayer);
            }
            else
                Game.RetroMode = !Game.RetroMode;
            SetMenuEntryText();
        }

        public override void Draw(GameTime gameTime)
        {
            if (Guide.IsVisible)
                Active = !IsActive;

            else
                Active = IsActive;

            SpriteFont font = ScreenManager.SmallFont;
            Texture2D box = ScreenManager.Box,info = ScreenManager.Info;
            spriteBatch.Begin();
            // The upper box holds the description text, and the lower box has the Info texture
            // drawn over it; all three fade with TransitionAlpha.
            spriteBatch.Draw(box, new Rectangle(700, 244, 336, 150), Color.White * TransitionAlpha);
            spriteBatch.Draw(box, new Rectangle(700, 450, 336, 150), Color.White * TransitionAlpha);
            spriteBatch.Draw(info, new Rectangle(700, 450, 336, 150), Color.White * TransitionAlpha);
            // selectedEntry follows the order the entries were added in the constructor, so each
            // case describes the entry at that index; any other index draws no text.
            switch (selectedEntry)
            {
                case 0:
                    spriteBatch.DrawString(font, "Theme music CAN be annoying\nsometimes... That's why we\nincluded this option!", new Vector2(738, 264), Color.White * TransitionAlpha);
                    break;
                case 1:
                    spriteBatch.DrawString(font, "Don't like our awesome\nsound effects? Then\nturn them off!", new Vector2(738, 264), Color.White*TransitionAlpha);
                    break;
                case 2:
                    spriteBatch.DrawString(font, "Retro Game Mode.\nEnjoy old school graphics\nand gameplay in multiplyer!", new Vector2(738, 264), Color.White*TransitionAlpha);
                    break;
                case 3:
                    spriteBatch.DrawString(font, "Happy Heart Effects!\nArguably the Happiest\neffect in existence!", new Vector2(738, 264), Color.White*TransitionAlpha);
                    break;
                case 4:
                    spriteBatch.DrawString(font, "Power-Ups!\nDon't like power-ups?\nToggle them here!", new Vector2(738, 264), Color.White * TransitionAlpha);
                    break;
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
