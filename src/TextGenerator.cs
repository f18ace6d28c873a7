using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ParticleSettings; //This is a reference to the ParticleSystem Project

namespace Orbital_Arena
{
    /// <summary>
    /// Floating text popups that drift up, fade out and are removed when their timer runs out.
    /// </summary>
    class TextGenerator
    {
        public SpriteBatch spritebatch;
        public SpriteFont spritefont;

        /// <summary>
        /// Subtracted from each text's position every update, so text rises half a pixel per frame
        /// regardless of frame time.
        /// </summary>
        public Vector2 TravelUp = new Vector2(0, .5f);

        public List<Text> TextList = new List<Text>();

        //Initialize
        public TextGenerator(SpriteBatch spriteBatch, SpriteFont spriteFont)
        {
            //Initialize to specific spritebatch and spritefont
            spritebatch = spriteBatch;
            spritefont = spriteFont;
        }

        //Update
        public void Update(GameTime gameTime)
        {
            // Removes items while walking forward, so the index is stepped back after each removal
            // to avoid skipping the next item.
            for (int i = 0; i < TextList.Count; i++)
            {
                ///Update Each Text By Timer
                TextList[i].Timer -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                //Float Upwards
                TextList[i].Position -= TravelUp;

                //Fade
                TextList[i].Fade -= .005f;

                //Each Time Check the Text's Life
                if (TextList[i].Timer <= 0)
                {
                    //If it's less than or equal to zero, remove it
                    TextList.RemoveAt(i);
                    // Fade drops by 0.005 per update independent of Timer, so text reaches zero
                    // alpha after 200 updates even if Timer is still positive.
                    i--;
                }
            }
        }

        /// <summary>
        /// Rotation is random between about -22.5 and +22.5 degrees (PiOver4 / 2 each side).
        /// </summary>
        public void AddText(string text, Vector2 position)
        {
            //Random Rotation
            float r = ParticleHelpers.RandomBetween(-MathHelper.PiOver4 / 2, MathHelper.PiOver4 / 2);

            //Have It Be Randomized in rotation
            Text t = new Text(text, position, r);

            //Add the Text
            TextList.Add(t);
        }

        //Draw the Old Fashioned Way
        public void Draw(SpriteBatch spriteBatch) 
        {
            foreach (Text t in TextList) 
            {
                // Origin is the centre of the measured string, so Position is the text centre and
                // rotation turns about that point.
                spriteBatch.DrawString(spritefont, t.text, t.Position, Color.White * t.Fade, t.Rotation, new Vector2(spritefont.MeasureString(t.text).X / 2, spritefont.MeasureString(t.text).Y / 2), 1.0f, SpriteEffects.None, 1);
            }
        }
    }
}
