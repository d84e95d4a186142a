/*
 * The player's gun: each Update places it beside the character, aims at the mouse, fires on fresh
 * clicks, moves bullets, tests hits and keeps score. Left click fires a straight shot for 1 round
 * with a 200 ms cooldown; right click fires a pierce shot with random spread for 2 rounds with a
 * 1000 ms cooldown; at most 8 bullets fly at once. Hits add lane points to currentScore at once,
 * while each bullet's hit count reaches comboScore through AddCombo when the bullet leaves. The
 * combo is banked after comboTime seconds without a shot, or on a miss.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace PELVENOR
{
	class Shotgun
    {
        public Game1 game;

        /// <summary>
        /// 72 rounds; Draw treats currentammunition != magazineSize as meaning at least one shot
        /// has been fired.
        /// </summary>
        const int magazineSize = 72;
        public int currentammunition = magazineSize;
        /// <summary>
        /// Seconds without a shot, measured on game.shotTimer, before the combo is banked.
        /// </summary>
        public int comboTime = 3;
        public int multiplier = 1;
        public float volume;
        /// <summary>
        /// Cooldowns between straight shots and between pierce shots, in milliseconds.
        /// </summary>
        int leftCooldown = 200;
        int rightCooldown = 1000;
        public SoundEffect shotFired;
        public SoundEffect fishHit;
        public SpriteFont m_arial;
        readonly Stopwatch leftTimer = new Stopwatch();
        readonly Stopwatch rightTimer = new Stopwatch();

        /// <summary>
        /// Bullet hit counts times multiplier, held here until banked into currentScore.
        /// </summary>
        public int comboScore;
        public bool comboReset;
        public int currentScore;

        Texture2D texture;
        float rotation;
        /// <summary>
        /// The template cloned for every shot; it must be set before the first click.
        /// </summary>
        public Bullet bullet;
        /// <summary>
        /// Set by the first pierce shot; Draw uses it to show the ready message before any pierce
        /// shot has been fired.
        /// </summary>
        public bool pierceShot;
        public Random rnd = new Random();
        Vector2 mousePos;
        public Vector2 charShoulder;
        public Vector2 position;
        public Vector2 origin;
        public Vector2 lookAt;
        public float deltaTime;

        public Shotgun(Texture2D texture, Game1 game)
        {
            this.game = game;
            this.texture = texture;
        }

        public void Update(float deltaTime, Vector2 position, MouseState currentMouseState, MouseState previousMouseState, List<Fish> fishOnScreen, List<Bullet> bullets, float volume)
        {
            this.deltaTime = deltaTime;
            //change the position of the gun depending on which side the mouse is
            if (currentMouseState.X > 400)
            {             
                // 400 is half the 800-pixel width; the gun sits 15 pixels further right when the
                // mouse is on the left half.
                this.position = new Vector2(position.X + 55, position.Y + 55);          
            } 
            else
            {                    
                this.position = new Vector2(position.X + 70, position.Y + 55);              
            }
            // The unshifted character position, used to place the pierce-ready text.
            this.charShoulder = position;
            this.volume = volume;
            // Runs before firing, so the combo timeout is judged against the previous shot.
            UpdateCombo();
          
            mousePos = new Vector2(currentMouseState.X, currentMouseState.Y);
            lookAt = mousePos - this.position;
            // Atan2 gives the aim angle in radians with Y pointing down: a mouse straight to the
            // right gives 0, straight below gives about 1.57.
            rotation = (float)Math.Atan2(lookAt.Y, lookAt.X);


            // normal shot fired
            if (previousMouseState.LeftButton == ButtonState.Released &&
                currentMouseState.LeftButton == ButtonState.Pressed)
            {
                // Shots are refused once 8 bullets are alive or the magazine is empty.
                if (bullets.Count < 8)
                {
                    if (currentammunition > 0)
                    {
                        // Both sides are scaled by deltaTime, so for a positive frame time this
                        // means at least 200 ms since the last straight shot. A timer that was
                        // never started reads 0 and lets the first shot through, and a deltaTime
                        // of 0 makes both sides 0, so the check passes.
                        if (leftTimer.Elapsed.TotalMilliseconds == 0 || leftTimer.Elapsed.TotalMilliseconds * deltaTime >= leftCooldown * deltaTime)
                        {
                            Shoot(fishOnScreen, bullets);
                            leftTimer.Restart();
                            // Restarting shotTimer restarts the combo countdown.
                            game.shotTimer.Restart(); 
                        }
                    }
                }

            }
            //pierce shot fired
            if (previousMouseState.RightButton == ButtonState.Released &&
                currentMouseState.RightButton == ButtonState.Pressed)
            {
                if (bullets.Count < 8)
                {
                    if (currentammunition > 0)
                    {
                        if (rightTimer.Elapsed.TotalMilliseconds == 0 || rightTimer.Elapsed.TotalMilliseconds * deltaTime >= rightCooldown*deltaTime)
                        {
                            Shoot(fishOnScreen, bullets, true);
                            pierceShot = true;
                            rightTimer.Restart();
                            game.shotTimer.Restart();
                        }
                    }
                }
            }
            // Runs after firing, so a bullet fired this frame already moves and can hit.
            CheckForHit(fishOnScreen, bullets);
            //check if magazine is empty
            if(currentammunition == 0 || currentammunition == -1)
            {
                // Runs once when the magazine empties. With ammo 0, comboScore 6 and currentScore
                // 40, the score becomes 47 and ammo drops to -10, so this does not repeat and
                // UpdateCombo stops its timeout.
                currentScore = currentScore + comboScore + 1;
                currentammunition = currentammunition - 10;
            }
        }
        public void Draw(SpriteBatch _spriteBatch)
        {
            //different sprites depending on which side the player on
            if (mousePos.X > 400)
            {
                _spriteBatch.Draw(texture, position, null, Color.White, rotation, origin, 0.2f, SpriteEffects.None, 0);
            }
            else
            {
                _spriteBatch.Draw(texture, position, null, Color.White, rotation, origin, 0.2f, SpriteEffects.FlipHorizontally, 0);
            }
            //check for displaying messages
            if (comboTime - game.shotTimer.Elapsed.Seconds > 0)
            {
                if (currentammunition != magazineSize)
                {
                    if (comboScore != 0)
                    {
                        _spriteBatch.DrawString(m_arial, "resets in: " + (comboTime - (game.shotTimer.Elapsed.Seconds)).ToString() + " Seconds", new Vector2(220, 68), Color.Black, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                    }
                }
            }
            // Shows the message until the first pierce shot, and again once its cooldown has
            // passed.
            if (pierceShot == false || rightTimer.Elapsed.TotalMilliseconds * deltaTime >= rightCooldown * deltaTime)
            {
                _spriteBatch.DrawString(m_arial, "pierce bullet ready!", new Vector2(charShoulder.X - 20, charShoulder.Y - 10), Color.Black, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            }
            if (currentammunition != magazineSize)
            {
                // Shown after the first shot whenever the combo is empty and a reset has been
                // flagged.
                if (comboScore == 0 && comboReset == true)
                {
                    _spriteBatch.DrawString(m_arial, "Combo reset!", new Vector2(13, 90), Color.Black, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                }
            }
        }

        public void Shoot(List<Fish> fishOnScreen, List<Bullet> bullets, bool pierce = false)
        {
            //play shoot sound
            shotFired.Play(0.02f*volume, 0, 0);

            //pierce bullets are shot at different angles
            var pierceval = new Vector2(rnd.Next(-100, 100), 0);          
            //cloning of bullets which have been instantiatet in the game itself
            var newBullet = bullet.Clone() as Bullet;
            newBullet.inGame = true;
            newBullet.shotgun = this;
            //different position of spawn for the gun, depends on which side the player is
            if (mousePos.X > 400)
            {
                // A fifth of the texture width matches the 0.2 draw scale, so the bullet spawns
                // one drawn gun length along the aim angle.
                newBullet.position.X = ((float)Math.Cos(rotation) * (texture.Width/5)) + position.X +30;
                newBullet.position.Y = ((float)Math.Sin(rotation) * (texture.Width/5)) + position.Y;
                if (mousePos.Y < 300)
                {
                    // When the mouse is in the top 300 pixels, the spawn point moves up another 30
                    // pixels.
                    newBullet.position.Y = ((float)Math.Sin(rotation) * (texture.Width / 5)) + position.Y - 30;
                }
            }
            else
            {
                newBullet.position.X = ((float)Math.Cos(rotation) * (texture.Width / 5)) + position.X;
                newBullet.position.Y = ((float)Math.Sin(rotation) * (texture.Width / 5)) + position.Y +10;
            }
            //initialize rectangle of the bullet
            newBullet.rect = new Rectangle((int)newBullet.position.X, (int)newBullet.position.Y, (int)newBullet.TextureWidth, (int)bullet.TextureHeight); 
            //check for pierce
            if (pierce == true)
            {
                //logic for the angle and direction of the shot
                newBullet.rotation = (float)Math.Atan2(lookAt.Y, lookAt.X + pierceval.X);
                newBullet.direction = Vector2.Normalize(lookAt + pierceval);
                // Wider spread gives more speed: an offset of -60 adds 30, for a speed of 530.
                newBullet.speed = newBullet.speed + (Math.Abs(pierceval.X / 2));
                // A pierce shot costs 2 rounds, or only 1 when 1 remains, so firing never takes
                // ammo below 0.
                if (currentammunition == 1)
                {
                    currentammunition=currentammunition-1;
                }
                else
                {
                    currentammunition = currentammunition - 2;
                }
                
            }
            else
            {
                //same angle and direction as the mouse, because it is a normal shot
                newBullet.rotation = rotation;
                newBullet.direction = Vector2.Normalize(lookAt);
                currentammunition = currentammunition - 1;
            }
            newBullet.pierce = pierce;
            bullets.Add(newBullet);

        }

        public void CheckForHit(List<Fish> fishOnScreen, List<Bullet> bullets)
        {
            

            //update all bullets
            foreach (var item in bullets.ToArray())
            {
                // Moves the bullet first; a bullet whose inGame is already false is removed here
                // and reports its count to AddCombo.
                item.Update(deltaTime, this.position, bullets);
                //loop bullets through all fish on screen
                foreach (var fish in fishOnScreen.ToArray())
                {
                    //if one bullet hits the fish it is a score
                    if (item.rect.Intersects(fish.rect))
                    {
                        // Each hit adds 1 to the bullet's count, and a pierce hit adds another
                        // below, so a pierce bullet counts 2 per fish.
                        item.score = item.score + 1;
                        fishHit.Play(0.2f* volume, 0, 0);
                        // This only flags the fish; its own Update removes it.
                        fish.inGame = false;
                        //check for pierce
                        if (item.pierce == false)
                        {
                            // The flag takes effect on the bullet's next Update, so within this
                            // pass it can still count other fish it overlaps.
                            item.inGame = false;                           
                        }
                        if (item.pierce == false)
                        {
                            currentScore = currentScore + fish.currenTrack.points;
                        }
                        else
                        {
                            // Pierce hits score double the lane points: a fish in a 5-point lane
                            // gives 10.
                            currentScore = currentScore + (fish.currenTrack.points * 2);
                            item.score = item.score + 1;
                        }
                    }
                }
            }
        }
        //method to add to the combo
        public void AddCombo(int score)
        {
            //checks for combo reset and the score is negative
            if (score < 0)
            {
                // A negative score banks the combo: a combo of 7 with currentScore 30 becomes a
                // combo of 0 and a score of 37.
                currentScore = currentScore + comboScore;
                comboScore = 0;
            }
            else
            {
                // Otherwise hits are multiplied: 2 hits at multiplier 3 add 6.
                comboScore = comboScore + (score*multiplier);
            }
            
        }
        //logic for combo and scores after a short break
        private void UpdateCombo()
        {          
            // The timeout is skipped while the magazine is empty (0, or -10 once it has been
            // banked).
            if (this.currentammunition != -10 && this.currentammunition != 0)
            {
                // For example, with comboTime 3, more than 3 s since the last shot banks the
                // combo.
                if (game.shotTimer.Elapsed.TotalSeconds > comboTime)
                {
                    currentScore = currentScore + comboScore;
                    comboScore = 0;
                    comboReset = true;
                }
            }
            //write new highest combo
            if (game.highestCombo < comboScore)
            {
                // highestCombo keeps the largest combo seen during play.
                game.highestCombo = comboScore;
            }
            //set different multiplier depending on the current combo
            if (comboScore < 10)
            {
                // The multiplier only steps up when the combo lands exactly on 10, 20, 40 or 50,
                // and falls back to 1 below 10; a combo jumping from 9 to 11 stays at 1, and
                // values in between keep the previous multiplier.
                multiplier = 1;
            }
            else if (comboScore == 10)
            {
                multiplier = 2;
            }
            else if (comboScore == 20)
            {
                multiplier = 3;
            }
            else if (comboScore == 40)
            {
                multiplier = 4;
            }
            else if (comboScore == 50)
            {
                multiplier = 5;
            }
            // game.score mirrors currentScore on every Update.
            game.score = currentScore;        
        }
    }
}
