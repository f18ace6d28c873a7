/*
 * Builds a sideways-scrolling backdrop from three star layers and an optional nebula layer, each
 * made of three textures laid in a row. LoadContent creates and places the tiles and must run
 * before Update or Draw, which read their textures and sizes. Each Update first moves any tile
 * that has left the screen on the left to the right end of its layer, then shifts every tile left
 * at its layer's speed. Draw fills the screen with a fixed backdrop, then draws only tiles
 * overlapping a strip from X = 0 to 1280.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Orbital_Arena
{
    internal class GameBackground
    {
        #region Fields
        /// <summary>
        /// Field StarsNM is tile M of star layer N. The lists hold these same objects, so moving a
        /// tile through a list also moves what the wrap checks read.
        /// </summary>
        BackgroundTexture Stars11, Stars12, Stars13;
        BackgroundTexture Stars21, Stars22, Stars23;
        BackgroundTexture Stars31, Stars32, Stars33;
        /// <summary>
        /// The nebula tiles are always created but are only loaded when IncludeNebula is true.
        /// Otherwise their Texture stays null and their Size stays empty.
        /// </summary>
        BackgroundTexture Nebula1, Nebula2, Nebula3;

        /// <summary>
        /// Stretched over Game.ScreenBounds beneath every layer and never moved.
        /// </summary>
        Texture2D Background;

        /// <summary>
        /// Multiplied component-wise with a layer speed to give pixels per second leftward. Layer 1
        /// gets (-110, 0), so a 1/60 second frame shifts it about 1.83 pixels.
        /// </summary>
        Vector2 Direction = new Vector2(-1, 0);
        /// <summary>
        /// Speeds fall from layer 1 to the nebula layer, so the layers slide at different rates.
        /// </summary>
        Vector2 Layer1Speed = new Vector2(110, 0);
        Vector2 Layer2Speed = new Vector2(70, 0);
        Vector2 Layer3Speed = new Vector2(60, 0);
        Vector2 Layer4Speed = new Vector2(50, 0);

        List<BackgroundTexture> StarLayer1List = new List<BackgroundTexture>();
        List<BackgroundTexture> StarLayer2List = new List<BackgroundTexture>();
        List<BackgroundTexture> StarLayer3List = new List<BackgroundTexture>();
        List<BackgroundTexture> NebulaList = new List<BackgroundTexture>();

        /// <summary>
        /// Fixed at construction. It decides which assets LoadContent loads and whether Update and
        /// Draw touch the nebula tiles.
        /// </summary>
        bool IncludeNebula;
        #endregion

        #region Initialization
        public GameBackground(bool includeNebula)
        {
            IncludeNebula = includeNebula;
        }

        public void LoadContent(ContentManager Content)
        {
            Stars11 = new BackgroundTexture();
            Stars12 = new BackgroundTexture();
            Stars13 = new BackgroundTexture();
            Stars21 = new BackgroundTexture();
            Stars22 = new BackgroundTexture();
            Stars23 = new BackgroundTexture();
            Stars31 = new BackgroundTexture();
            Stars32 = new BackgroundTexture();
            Stars33 = new BackgroundTexture();
            Nebula1 = new BackgroundTexture();
            Nebula2 = new BackgroundTexture();
            Nebula3 = new BackgroundTexture();

            Background = Content.Load<Texture2D>("Textures/GameBackgrounds/Background");
            Stars11.LoadContent(Content, "Textures/GameBackgrounds/Stars11");
            // Each later tile starts at the previous X plus a width, which reads Size and so needs
            // that tile loaded first. With three 1280-wide tiles the layer starts at 0, 1280 and
            // 2560.
            Stars11.Position = new Vector2(0, 0);
            Stars12.LoadContent(Content, "Textures/GameBackgrounds/Stars12");
            Stars12.Position = new Vector2(Stars11.Position.X + Stars11.Size.Width, 0);
            Stars13.LoadContent(Content, "Textures/GameBackgrounds/Stars13");
            Stars13.Position = new Vector2(Stars12.Position.X + Stars13.Size.Width, 0);
            Stars21.LoadContent(Content, "Textures/GameBackgrounds/Stars21");
            Stars21.Position = new Vector2(0, 0);
            Stars22.LoadContent(Content, "Textures/GameBackgrounds/Stars22");
            Stars22.Position = new Vector2(Stars21.Position.X + Stars21.Size.Width, 0);
            Stars23.LoadContent(Content, "Textures/GameBackgrounds/Stars23");
            Stars23.Position = new Vector2(Stars22.Position.X + Stars23.Size.Width, 0);
            Stars31.LoadContent(Content, "Textures/GameBackgrounds/Stars31");
            Stars31.Position = new Vector2(0, 0);
            Stars32.LoadContent(Content, "Textures/GameBackgrounds/Stars32");
            Stars32.Position = new Vector2(Stars31.Position.X + Stars31.Size.Width, 0);
            Stars33.LoadContent(Content, "Textures/GameBackgrounds/Stars33");
            Stars33.Position = new Vector2(Stars32.Position.X + Stars33.Size.Width, 0);
            if (IncludeNebula)
            {
                // Game.RetroMode is read only here, so changing it later does not swap an existing
                // background's nebula textures.
                if (Game.RetroMode)
                {
                    Nebula1.LoadContent(Content, "Textures/GameBackgrounds/RetroMode/Nebula1");
                    Nebula1.Position = new Vector2(0, 0);
                    Nebula2.LoadContent(Content, "Textures/GameBackgrounds/RetroMode/Nebula2");
                    Nebula2.Position = new Vector2(Nebula1.Position.X + Nebula1.Size.Width, 0);
                    Nebula3.LoadContent(Content, "Textures/GameBackgrounds/RetroMode/Nebula3");
                    Nebula3.Position = new Vector2(Nebula2.Position.X + Nebula2.Size.Width, 0);
                }
                else
                {
                    Nebula1.LoadContent(Content, "Textures/GameBackgrounds/Nebula1");
                    Nebula1.Position = new Vector2(0, 0);
                    Nebula2.LoadContent(Content, "Textures/GameBackgrounds/Nebula2");
                    Nebula2.Position = new Vector2(Nebula1.Position.X + Nebula1.Size.Width, 0);
                    Nebula3.LoadContent(Content, "Textures/GameBackgrounds/Nebula3");
                    Nebula3.Position = new Vector2(Nebula2.Position.X + Nebula2.Size.Width, 0);
                }
                NebulaList.Add(Nebula1);
                NebulaList.Add(Nebula2);
                NebulaList.Add(Nebula3);
            }

            StarLayer1List.Add(Stars11);
            StarLayer1List.Add(Stars12);
            StarLayer1List.Add(Stars13);
            StarLayer2List.Add(Stars21);
            StarLayer2List.Add(Stars22);
            StarLayer2List.Add(Stars23);
            StarLayer3List.Add(Stars31);
            StarLayer3List.Add(Stars32);
            StarLayer3List.Add(Stars33);
        }
        #endregion

        #region Update and Draw
        /// <summary>
        /// Wrap checks run before this frame's movement, so a tile is relocated on the Update after
        /// it leaves. Meanwhile Draw skips it, because its right edge is not above 0.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // A tile wraps once X + width < 0. Example: a 1280-wide tile at X = -1281 moves to
            // Stars13.X + Stars13.Width, behind the rightmost tile.
            if (Stars11.Position.X < -Stars11.Size.Width)
            {
                // Tile 1 follows tile 3 and the others follow their predecessor. Each check reads
                // positions already changed earlier in this call.
                Stars11.Position.X = (Stars13.Position.X + Stars13.Size.Width);
            }
            if (Stars12.Position.X < -Stars12.Size.Width)
            {
                Stars12.Position.X = (Stars11.Position.X + Stars11.Size.Width);
            }
            if (Stars13.Position.X < -Stars13.Size.Width)
            {
                Stars13.Position.X = (Stars12.Position.X + Stars12.Size.Width);
            }
            if (Stars21.Position.X < -Stars21.Size.Width)
            {
                Stars21.Position.X = (Stars23.Position.X + Stars23.Size.Width);
            }
            if (Stars22.Position.X < -Stars22.Size.Width)
            {
                Stars22.Position.X = (Stars21.Position.X + Stars21.Size.Width);
            }
            if (Stars23.Position.X < -Stars23.Size.Width)
            {
                Stars23.Position.X = (Stars22.Position.X + Stars22.Size.Width);
            }
            if (Stars31.Position.X < -Stars31.Size.Width)
            {
                Stars31.Position.X = (Stars33.Position.X + Stars33.Size.Width);
            }
            if (Stars32.Position.X < -Stars32.Size.Width)
            {
                Stars32.Position.X = (Stars31.Position.X + Stars31.Size.Width);
            }
            if (Stars33.Position.X < -Stars33.Size.Width)
            {
                Stars33.Position.X = (Stars32.Position.X + Stars32.Size.Width);
            }
            // Guarded because the nebula tiles have no texture when IncludeNebula is false.
            if (IncludeNebula)
            {
                if (Nebula1.Position.X < -Nebula1.Size.Width)
                {
                    Nebula1.Position.X = (Nebula3.Position.X + Nebula3.Size.Width);
                }
                if (Nebula2.Position.X < -Nebula2.Size.Width)
                {
                    Nebula2.Position.X = (Nebula1.Position.X + Nebula1.Size.Width);
                }
                if (Nebula3.Position.X < -Nebula3.Size.Width)
                {
                    Nebula3.Position.X = (Nebula2.Position.X + Nebula2.Size.Width);
                }
            }

            // Scaling by ElapsedGameTime keeps pixels per second steady whatever the frame rate.
            foreach (BackgroundTexture Texture in StarLayer1List)
            {
                Texture.Position += Direction * Layer1Speed * (float)(gameTime.ElapsedGameTime.TotalSeconds);
            }
            foreach (BackgroundTexture Texture in StarLayer2List)
            {
                Texture.Position += Direction * Layer2Speed * (float)(gameTime.ElapsedGameTime.TotalSeconds);
            }
            foreach (BackgroundTexture Texture in StarLayer3List)
            {
                Texture.Position += Direction * Layer3Speed * (float)(gameTime.ElapsedGameTime.TotalSeconds);
            }
            if (IncludeNebula)
            {
                foreach (BackgroundTexture Texture in NebulaList)
                {
                    Texture.Position += Direction * Layer4Speed * (float)(gameTime.ElapsedGameTime.TotalSeconds);
                }
            }
        }

        /// <summary>
        /// Only issues SpriteBatch.Draw calls, so it must run between the caller's Begin and End.
        /// Later draws cover earlier ones, so the nebula lands over all star layers.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Background, Game.ScreenBounds, Color.White);
            foreach (BackgroundTexture Texture in StarLayer1List)
            {
                // A tile at X = -100 with width 1280 has its right edge at 1180 and is drawn. A
                // tile at X = 1280 is skipped.
                if ((Texture.Position.X + Texture.Size.Width) > 0 && Texture.Position.X < 1280)
                {
                    Texture.Draw(spriteBatch);
                }
            }
            foreach (BackgroundTexture Texture in StarLayer2List)
            {
                if ((Texture.Position.X + Texture.Size.Width) > 0 && Texture.Position.X < 1280)
                {
                    Texture.Draw(spriteBatch);
                }
            }
            foreach (BackgroundTexture Texture in StarLayer3List)
            {
                if ((Texture.Position.X + Texture.Size.Width) > 0 && Texture.Position.X < 1280)
                {
                    Texture.Draw(spriteBatch);
                }
            }
            if (IncludeNebula)
            {
                foreach (BackgroundTexture Texture in NebulaList)
                {
                    if ((Texture.Position.X + Texture.Size.Width) > 0 && Texture.Position.X < 1280)
                    {
                        Texture.Draw(spriteBatch);
                    }
                }
            }
        }
        #endregion
    }
}
