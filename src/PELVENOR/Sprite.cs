/*
 * Drives the player character. Each Update picks an animation row from the mouse side and the A/D
 * keys, moves the player horizontally, spawns fish onto free tracks and updates every fish. Draw
 * advances the animation with the deltaTime stored by the last Update and draws one cell of the
 * sprite sheet. Spawning clones the fish template, places the clone outside the 0 to 800 x range
 * on a random track, and marks that track occupied. The game, shotgun and fish fields must be set
 * before Update runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PELVENOR
{
    class Sprite
    {
        Texture2D texture;

        public float Speed = 1;

        public Vector2 position;
        public Rectangle sourceRect;
        public Controls controls;

        float deltaTime;

        public string direction;

        public Fish fish;
        public Shotgun shotgun;
        public FishTracks fishTracks = new FishTracks();
        public Game1 game;

        public Random rnd = new Random();
        public string fishDirection;

        public int frameCount = 8;

        public int animationtype;
        public float animationIndex;
        public float animationSpeed;
        public Sprite(Texture2D texture)
        {
            this.texture = texture;
        }

        MouseState mouseState;
        public void Update(float _deltaTime, List<Fish> fishOnScreen, List<Bullet> bullets,MouseState currentMouseState)
        {
            deltaTime = _deltaTime;
            mouseState = currentMouseState;
            // Rows are 3 for moving with the mouse right of centre, 2 for moving with the mouse on
            // the left, 1 for standing on the left and 0 for standing on the right. Moving rows
            // use 8 frames and standing rows 5. Centre is half of PreferredBackBufferWidth, so 400
            // for an 800 width. A and D are checked directly, not through controls.
            if ((mouseState.X > game._graphics.PreferredBackBufferWidth / 2)&&(Keyboard.GetState().IsKeyDown(Keys.D)|| Keyboard.GetState().IsKeyDown(Keys.A)))
            {
                animationtype = 3;
                frameCount = 8;
            }
            else if ((mouseState.X <= game._graphics.PreferredBackBufferWidth / 2)&&( Keyboard.GetState().IsKeyDown(Keys.D) || Keyboard.GetState().IsKeyDown(Keys.A)))
            {
                animationtype = 2;
                frameCount = 8;
            }
            else
            {
                if (mouseState.X <= game._graphics.PreferredBackBufferWidth / 2)
                {
                    animationtype = 1;
                    frameCount = 5;
                }
                else
                {
                    animationtype = 0;
                    frameCount = 5;
                }
            }
            Move();
            // At most one spawn attempt is made per frame while there are fewer than five fish and
            // ammunition remains. The attempt fails when the chosen track is occupied.
            if (fishOnScreen.Count < 5 && shotgun.currentammunition>0)
            {
                SpawnFish(fishOnScreen);
            }
            // Once the magazine is empty and the last bullet is gone, every fish is flagged as out
            // of the game and crossed. What those flags do is handled in Fish.
            if(shotgun.currentammunition <=0 && bullets.Count <= 0)
            {
                foreach(Fish fish in fishOnScreen)
                {
                    fish.inGame = false;
                    fish.crossed = true;
                }
            }
           
            // The loop runs over a copy, so it stays valid even if Fish.Update adds or removes
            // entries in the list it is given.
            foreach (Fish fish in fishOnScreen.ToArray())
            {
                fish.Update(deltaTime,fishOnScreen);
            }

        }
        public void Draw(SpriteBatch _spriteBatch)
        {
            // The animation advances only here and only while not paused, so frames freeze during
            // a pause.
            if (!game.paused)
            {
                Animate(deltaTime);
            }
            _spriteBatch.Draw(
                texture,
                position,
                sourceRect,
                Color.White,
                0f,
                Vector2.Zero,
                1f,
                SpriteEffects.None,
                0f
                );
        }
        void Animate(float deltaTime)
        {
            // At speed 4 and 0.016 s per frame, the index grows by 0.064. With 5 frames it wraps
            // to 0 after passing 4, and the cast truncates it to a column.
            animationIndex += deltaTime * animationSpeed;
            if (animationIndex > frameCount - 1)
                animationIndex = 0;
            sourceRect.X = (int)animationIndex * sourceRect.Width;
            sourceRect.Y = animationtype * sourceRect.Height;
        }
        public void SpawnFish(List<Fish> fishOnScreen)
        {
            // Next(0, 2) returns 0 or 1, so each side is chosen half the time.
            if (rnd.Next(0, 2) == 1)
            {
                fishDirection = "right";
            }
            else
            {
                fishDirection = "left";
            }

            FishTrack.Track track = PickFreeTrack();
            // When the picked track is taken, PickFreeTrack returns null and no fish spawns this
            // frame.
            if(track != null && track.label != null)
            {
                track.occupied = true;
                Fish newfish = fish.Clone() as Fish;
                newfish.inGame = true;

                if (fishDirection == "right")
                {
                    // Right-side spawns start at x 800 to 1199 and left-side spawns at -500 to
                    // -201.
                    newfish.position.X= rnd.Next(800, 1200);
                }
                else
                {
                    newfish.position.X = rnd.Next(-500, -200);
                }
                // The 15-pixel margin keeps the fish inside its track; for example, bounds 300 and
                // 400 give a Y from 315 to 384.
                newfish.position.Y = rnd.Next(track.upperBound + 15, track.lowerBound - 15);


                newfish.rect = new Rectangle((int)(newfish.position.X + 70), (int)(newfish.position.Y + 70), 120, 50);
                newfish.sourceRect = new Rectangle(0, 0, (int)newfish.TextureWidth / newfish.frameCount, (int)newfish.TextureHeight / 3);
                newfish.spawnPoint = fishDirection;
                // Speed shifts by -100 to 99, and animationSpeed follows it: a speed of 200 gives
                // 200 / 50 + 1 = 5.
                newfish.Speed += rnd.Next(-100, 100);
                newfish.animationSpeed = (newfish.Speed / 50 + 1);
                newfish.currenTrack = track;
                newfish.game = game;
                newfish.animationtype = rnd.Next(0, 3);
                newfish.Update(deltaTime, fishOnScreen);
                fishOnScreen.Add(newfish);
            }
        }
        void Move()
        {
            if (controls == null)
                return;

            if (Keyboard.GetState().IsKeyDown(controls.Left))
            {
                // The step is Speed times elapsed seconds, so 500 at 0.016 s moves 8 pixels.
                // Holding both keys moves left and then right in the same frame.
                position.X -= this.Speed * deltaTime;

               position.X = MathHelper.Clamp(position.X, -20, 750);

                direction = "left";
            }

            if (Keyboard.GetState().IsKeyDown(controls.Right))
            {
                position.X += this.Speed * deltaTime;
                position.X = MathHelper.Clamp(position.X, -20, 700);

                direction = "right";

            }
        }
        public FishTrack.Track PickFreeTrack()
        {
            // Only one random track is tried; if it is occupied, null is returned instead of
            // trying another.
            int trackIndex = rnd.Next(0, fishTracks.GetTracks().Count);
            List<FishTrack.Track> tracks = fishTracks.GetTracks();
            {
               if(tracks[trackIndex].occupied == false)
                {
                    return tracks[trackIndex];
                }
            }
            return null;


        }
        /// <summary>
        /// Scans the tracks in list order and returns the first free one, or null when all are
        /// occupied.
        /// </summary>
        public FishTrack.Track PickFreeTrack2()
        {
            {
                foreach (var track in fishTracks.GetTracks())
                {
                    if (track.occupied == false)
                    {
                        return track;
                    }
                }
            }
            return null;
        }


    }
}
