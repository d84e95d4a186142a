/*
 * A fish target that swims horizontally away from its spawnPoint ("right" moves left, any other
 * value moves right) while cycling sprite-sheet frames in the row chosen by animationtype. Once
 * past the screen's middle it leaves the game when it goes beyond the back buffer. Removal takes
 * it out of the shared on-screen list and frees its Track for another fish. Clones share texture,
 * game and track references, and game and currenTrack must be set before Update, Draw or removal
 * run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using PELVENOR.FishTrack;

namespace PELVENOR
{
    class Fish : ICloneable
    {
        Texture2D texture;
        public Rectangle rect;
        public Rectangle sourceRect;
        public Vector2 position;
        public Game1 game;
        public string spawnPoint;
        public bool inGame;
        public bool removed;
        public bool crossed;
        public Track currenTrack;
        float deltaTime;
        public int animationtype;
        public float animationIndex;
        public float animationSpeed;

        public float Speed = 300;
        public int frameCount = 4;
        public float TextureWidth
        {
            get
            {
                return texture.Width;
            }
        }
        public float TextureHeight
        {
            get
            {
                return texture.Height;
            }
        }
        public Fish(Texture2D texture)
        {
            this.texture = texture;
        }
        public void Update(float _deltaTime, List<Fish> fishOnScreen)
        {
            deltaTime = _deltaTime;
            // crossed is updated before moving because the off-screen check in Move only applies
            // once crossed is set, so a fish that spawns outside the screen is not dropped before
            // it swims in.
            CheckIfCrossed();
            if (removed == false)
            {
                Move();
            }
            if (inGame == false)
            {
                RemoveFish(fishOnScreen);
            }
        }
        public void Draw(SpriteBatch _spriteBatch)
        {
            // The animation advances during Draw using the deltaTime saved by the last Update, so
            // pausing freezes the frame.
            if (game.paused == false)
            {
                Animate(deltaTime);
            }

            if (spawnPoint == "right")
            {
                _spriteBatch.Draw(texture, position, sourceRect, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
            else
            {
                _spriteBatch.Draw(texture, position, sourceRect, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0f);
            }
        }
        private void Animate(float deltaTime)
        {     
                animationIndex += deltaTime * animationSpeed;
            
           
            //if animation index > frame count reset it
            if (animationIndex > frameCount)
            {
                //set value to 0 -> loops animation
                animationIndex = 0;
            }
            //interpret current frame as x coordinate start
            sourceRect.X = (int)animationIndex * sourceRect.Width;
            // The row comes from animationtype; with frames 64 wide, an index of 2.7 truncates to
            // column 2, giving X = 128.
            sourceRect.Y = animationtype * sourceRect.Height;

        }

        public void RemoveFish(List<Fish> fishOnScreen)
        {
            // The removed flag makes repeated calls harmless, since Update calls this on every
            // frame while inGame is false.
            if (!removed)
            {
                rect = Rectangle.Empty;
                fishOnScreen.Remove(this);
                removed = true;
                if (currenTrack.occupied == true)
                {
                    currenTrack.occupied = false;
                }
            }
        }
        private void Move()
        {
            if (spawnPoint == "right")
            {
                // The step is cut to whole pixels: at Speed 300 and a 0.016 s frame, 4.8 becomes
                // 4.
                position.X -= (int)(Speed * deltaTime);
                rect.X -= (int)(Speed * deltaTime);
            }
            else
            {
                position.X += (int)(Speed * deltaTime);
                rect.X += (int)(Speed * deltaTime);
            }
            if (crossed == true)
            {
                // The left limit is -200 instead of 0, leaving 200 pixels of room past the left
                // edge before a fish is dropped.
                if (position.X > game._graphics.PreferredBackBufferWidth || position.Y > game._graphics.PreferredBackBufferHeight || position.X < -200 || position.Y < 0)
                {
                    inGame = false;
                }
            }
        }
        private void CheckIfCrossed()
        {
            if (spawnPoint == "right")
            {
                // With an 800-wide back buffer the midpoint is 400.
                if (position.X < game._graphics.PreferredBackBufferWidth / 2)
                {
                    crossed = true;
                }
            }
            else
            {
                if (position.X > game._graphics.PreferredBackBufferWidth / 2)
                {
                    crossed = true;
                }
            }
        }
        public Object Clone()
        {
            return MemberwiseClone();
        }
    }
}
