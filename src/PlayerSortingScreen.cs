/*
 * Runs a lobby where up to four controller slots join a multiplayer game, either as a signed-in
 * gamer or as a temporary profile with a random name. LoadContent rebuilds the static Players list
 * as four PlayerData entries indexed by controller number. Update, Draw, HandleInput and the
 * sign-out handler all read that list by the same index. Each Update polls the pads, copies
 * signed-in gamers into their slots, handles A and Y presses against the previous pad state, and
 * recounts the joined players into CurrentPlayers. HandleInput uses that count and the controlling
 * player's slot to decide whether Start opens GameSelectionScreen or first offers a temporary
 * profile.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;

namespace Orbital_Arena {
    class PlayerSortingScreen : MenuScreen {
        const int MaxInputs = 4;
        /// <summary>
        /// Static, so the lineup is reachable from outside this screen; slot i belongs to
        /// controller i, and LoadContent clears and refills the list each time the screen loads.
        /// </summary>
        static public List<PlayerData> Players = new List<PlayerData>();
        ContentManager Content;
        /// <summary>
        /// The twenty-four names are read as four blocks of six, one block per slot (see the
        /// temporary profile fill in Update), so two slots never draw the same name.
        /// </summary>
        private string[] Names = {"Muffin","Turtle","Skippy","Kitty","Kinetic","Andy Conda","Cocoa",
                                  "Chin # 6239", "Scottie", "Red Wagon","Real Boy","Pumpkin","Plum",
                                  "Stump","Knob","PickleMeister","Mscar Oeijer","THE BUS DRIVER",
                                  "Darvey Hent","Oily Bird","Cloudy","Cup Cake","The last Amigo",
                                  "Wiggles"};
        /// <summary>
        /// Holds the indexes of connected controllers; LoadContent seeds it, and Update adds or
        /// removes an index when a pad connects or disconnects.
        /// </summary>
        private List<PlayerIndex> CurrentPlayerIndexes = new List<PlayerIndex>();
        SpriteBatch spriteBatch;
        Texture2D GamerTexture,PressToJoinTexture,StartGameTexture;
        PlayerData Player1, Player2, Player3, Player4;
        SoundEffect Selected;
        /// <summary>
        /// The number of slots with a gamer or a temporary profile, recomputed at the end of every
        /// Update; Start needs at least two.
        /// </summary>
        int CurrentPlayers;
        static public bool Active;

        private Random Random = new Random();
        
        public PlayerSortingScreen() 
        {
            // Each screen reacts to sign-outs until it is removed; UnloadContent detaches it.
            SignedInGamer.SignedOut += SignOut;
        }

        void SignOut(object sender, SignedOutEventArgs e)
        {
            // Only the Gamer link is cleared; each slot's temporary profile flag is left as it is.
            for (int i = 0; i < MaxInputs; ++i)
            {
                Players[i].Gamer = null;
            }
        }

        public override void LoadContent()
        {
            if (Content == null)
                Content = new ContentManager(ScreenManager.Game.Services, "Content");

            Selected = ScreenManager.MenuSelectedBeep;

            spriteBatch = ScreenManager.SpriteBatch;
            GamerTexture = Content.Load<Texture2D>("Textures/Menu/GamerTexture");
            PressToJoinTexture = Content.Load<Texture2D>("Textures/Menu/PressToJoin");
            StartGameTexture = Content.Load<Texture2D>("Textures/Menu/StartGame");
            // Clearing first keeps the list at exactly four entries when this screen loads again,
            // so indexes 0 to 3 stay valid.
            Players.Clear();
            Player1 =new PlayerData();
            Player2 = new PlayerData();
            Player3 = new PlayerData();
            Player4 = new PlayerData();
            Players.Add(Player1);
            Players.Add(Player2);
            Players.Add(Player3);
            Players.Add(Player4);
            // WasConnected is seeded from the current state so the first Update doesn't treat pads
            // that are already connected as newly connected.
            for (int i = 0; i < MaxInputs; ++i)
            {
                Players[i].GPS = GamePad.GetState((PlayerIndex)i);
                if (Players[i].GPS.IsConnected)
                    CurrentPlayerIndexes.Add((PlayerIndex)i);
                Players[i].WasConnected = GamePad.GetState((PlayerIndex)i).IsConnected;
                Players[i].ControllerIndex = (PlayerIndex)i;
            }
        }

        public override void UnloadContent()
        {
            SignedInGamer.SignedOut -= SignOut;
            Content.Unload();
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            if (input.IsGameStart(Game.ControllingPlayer, out playerIndex))
            {
                // When the controlling player presses Start with no gamer and no temporary
                // profile, a message box offers a temporary profile; MessageBoxAccepted continues
                // from there.
                if (Players[(int)Game.ControllingPlayer].Gamer == null && Players[(int)Game.ControllingPlayer].UsingTempProfile != true)
                {
                    MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("You must be signed in or using\n a temporary profile to continue.\n Use temporary profile now?");

                    confirmExitMessageBox.Accepted += MessageBoxAccepted;

                    ScreenManager.AddScreen(confirmExitMessageBox, Game.ControllingPlayer);
                }
                else if (CurrentPlayers >= 2 && (Players[(int)Game.ControllingPlayer].Gamer != null || Players[(int)Game.ControllingPlayer].UsingTempProfile == true))
                {
                    Selected.Play(0.5f,0,0);
                    ScreenManager.AddScreen(new GameSelectionScreen(), Game.ControllingPlayer);
                }
            }
            if (input.IsMenuCancel(Game.ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }
        }

        void MessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            Players[(int)Game.ControllingPlayer].UsingTempProfile = true;
            // CurrentPlayers still holds the count from the last Update, so it does not yet
            // include the temporary profile set just above.
            if (CurrentPlayers >= 2)
            {
                ScreenManager.AddScreen(new GameSelectionScreen(), Game.ControllingPlayer);
                Selected.Play(0.5f,0,0);
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Compares each pad's current state with WasConnected to add or remove its index in
            // CurrentPlayerIndexes once per change; WasConnected is then synced for the next
            // frame.
            for (int j = 0; j < MaxInputs; ++j)
            {
                Players[j].GPS = GamePad.GetState((PlayerIndex)j);
                    if (Players[j].GPS.IsConnected && Players[j].WasConnected == false)
                    {
                        Players[j].WasConnected = GamePad.GetState((PlayerIndex)j).IsConnected;
                        CurrentPlayerIndexes.Add((PlayerIndex)j);
                    }
                    Players[j].GPS = GamePad.GetState((PlayerIndex)j);

                    if (Players[j].GPS.IsConnected == false && Players[j].WasConnected == true)
                    {
                        Players[j].WasConnected = GamePad.GetState((PlayerIndex)j).IsConnected;
                        CurrentPlayerIndexes.Remove((PlayerIndex)j);
                    }
                    Players[j].WasConnected = GamePad.GetState((PlayerIndex)j).IsConnected;
                
            }
            // Each signed-in gamer fills the slot that matches its PlayerIndex, and its gamertag
            // becomes the slot's name, replacing any temporary name.
            for (int j = 0; j < SignedInGamer.SignedInGamers.Count; ++j)
            {
                Players[(int)SignedInGamer.SignedInGamers[j].PlayerIndex].Gamer = SignedInGamer.SignedInGamers[j];
                Players[(int)SignedInGamer.SignedInGamers[j].PlayerIndex].ControllerIndex = SignedInGamer.SignedInGamers[j].PlayerIndex;
                Players[(int)SignedInGamer.SignedInGamers[j].PlayerIndex].Name = SignedInGamer.SignedInGamers[j].Gamertag;
            }
            for (int i = 0; i < MaxInputs; ++i)
            {
                if (Players[i].GPS != null)
                {
                    // A and Y act only on the frame a button goes from released to pressed, found
                    // by comparing GPS with PGPS (the state saved at the end of the previous
                    // Update). They also act only once TransitionPosition has reached 0.
                    Players[i].GPS = GamePad.GetState((PlayerIndex)i);

                    // Start Button / Sign In
                    if (TransitionPosition == 0 && !Players[i].UsingTempProfile && Players[i].GPS.Buttons.A == ButtonState.Pressed && Players[i].PGPS.Buttons.A == ButtonState.Released && (Players[i].Gamer == null))
                        if (!Guide.IsVisible)
                            Guide.ShowSignIn(4, false);

                    // Switch Temp Profile
                    if (TransitionPosition == 0 && Players[i].GPS.Buttons.Y == ButtonState.Pressed && Players[i].PGPS.Buttons.Y == ButtonState.Released && (Players[i].Gamer == null))
                            Players[i].UsingTempProfile = !Players[i].UsingTempProfile;

                    // A signed-in gamer takes precedence, so the temporary profile flag is cleared
                    // whenever a gamer is present.
                    if (Players[i].Gamer != null)
                        Players[i].UsingTempProfile = false;

                    // Fill In Temp Profile
                    if (Players[i].UsingTempProfile && Players[i].Name == string.Empty)
                    {
                        Players[i].ControllerIndex = (PlayerIndex)i;
                        // Random.Next excludes its upper bound, so slot i picks from names i*6 to
                        // i*6+5; for slot 2 that is indices 12 to 17. A name is drawn only while
                        // Name is empty, so it stays fixed until the profile is dropped.
                        Players[i].Name = Names[Random.Next(i * 6, (i * 6) + 6)];
                    }
                    else
                    {
                        // Dropping the temporary profile without signing in clears the name, so
                        // pressing Y again draws a new random name.
                        if (Players[i].UsingTempProfile == false && Players[i].Gamer == null)
                            Players[i].Name = string.Empty;
                    }

                    Players[i].PGPS = Players[i].GPS;
            
                }
            }
            // Every slot counts, connected or not, if it has a gamer or a temporary profile.
            CurrentPlayers = 0;
            for (int i = 0; i < Players.Count; ++i)
            {
                if (Players[i].Gamer != null || Players[i].UsingTempProfile)
                    CurrentPlayers++;
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
                if (Guide.IsVisible)
                    Active = !IsActive;

                else
                    Active = IsActive;

                Texture2D box = ScreenManager.Box;
                SpriteFont font = ScreenManager.SmallFont;
                // Squaring the transition position eases the slide. For example, at
                // TransitionPosition 0.5 while transitioning on, the offset is 0.25 * 256 = 64, so
                // X starts at 116 instead of 180. In any other state the panel slides right by up
                // to 512.
                float transitionOffset = (float)Math.Pow(TransitionPosition, 2);
                Vector2 Offset = new Vector2(180, 170);
                if (ScreenState == ScreenState.TransitionOn) Offset.X -= transitionOffset * 256;
                else Offset.X += transitionOffset * 512;
                Color color = new Color(255, 255, 255, TransitionAlpha * 2);
                spriteBatch.Begin();
                if (CurrentPlayers < 2)
                {
                    spriteBatch.Draw(box, new Rectangle(700, 244, 350, 175), Color.White * TransitionAlpha);
                    spriteBatch.DrawString(font, "You can't play\na multiplayer\ngame by yourself!\nWhy not get some friends\nor family to play with you?", new Vector2(738, 264), Color.White * TransitionAlpha);
                }
                for (int i = 0; i < Players.Count; ++i)
                {
                    // Y grows before the first draw, so the slots start at Y 270 and sit 100
                    // pixels apart.
                    Offset.Y += 100;
                    spriteBatch.Draw(GamerTexture, Offset, color);
                    // A slot shows the gamertag only for a gamer without the temporary flag, and
                    // shows the random name only for a temporary profile with no gamer.
                    if (Players[i].Gamer != null && !Players[i].UsingTempProfile)
                    {
                        spriteBatch.DrawString(font, Players[i].Gamer.Gamertag, Offset + new Vector2(10, 10), color);
                        spriteBatch.DrawString(font, "Controller Number: " + Players[i].ControllerIndex, Offset + new Vector2(10, 45), color);
                    }
                    if (Players[i].Gamer == null && Players[i].UsingTempProfile)
                    {
                        spriteBatch.DrawString(font, Players[i].Name, Offset + new Vector2(10, 10), color);
                        spriteBatch.DrawString(font, "Controller Number: " + Players[i].ControllerIndex, Offset + new Vector2(10, 45), color);
                    }
                    // Marks the slot whose controller is the controlling player, only while it is
                    // connected.
                    if (Players[i].ControllerIndex == Game.ControllingPlayer && Players[i].GPS.IsConnected)
                        spriteBatch.Draw(StartGameTexture, Offset, color);
                    // A connected slot with no profile shows the join prompt; a slot with no gamer
                    // and no connected pad shows a text notice instead.
                    if (Players[i].Gamer == null && Players[i].UsingTempProfile == false && Players[i].GPS.IsConnected)
                        spriteBatch.Draw(PressToJoinTexture, Offset, color);

                    else if (Players[i].Gamer == null && Players[i].GPS.IsConnected == false)
                        spriteBatch.DrawString(font, "Controller Not Connected", Offset + new Vector2(10, 30), color);
                }
                spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
