/*
 * Runs the playing screen: a player Sprite moved with A and D, a Shotgun driven by the mouse, and
 * the fish and bullet lists that both of them update. LoadContent resets Game1's score and highest
 * combo, empties both lists and rebuilds the player and shotgun, so calling it again starts from
 * an empty run. Each Update moves the player and spawns or updates fish first, then lets the
 * shotgun act from the player's new position. The run ends when Game1.state is set to GameOver,
 * once ammunition and bullets are gone and either Space is pressed or game.shotTimer passes ten
 * seconds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PELVENOR.GameState
{
    public class Ingame : IState
    {
        public Game1 game;
        Sprite character;

        float characterTextureWidth;
        float characterTextureHeight;

        Texture2D background;

        Shotgun shotgun;

        List<Fish> fishOnScreen = new List<Fish>();

        List<Bullet> bullets = new List<Bullet>();
        public int maxWidth = 800;
        public int maxHeight = 1000;

        /// <summary>
        /// soundVolume is toggled between 0 and 1 by Paused, and is passed to the shotgun and to
        /// every menu button as their volume.
        /// </summary>
        public float soundVolume;

        public void Initialize()
        {
        }

        SpriteFont m_arial;
        public void LoadContent(ContentManager Content)
        {
            game.score = 0;
            game.highestCombo = 0;
            // Removing through a ToArray copy empties the list without changing it while it is
            // enumerated. Without this, fish and bullets from a previous run would still be
            // updated and drawn.
            foreach (Fish fish in fishOnScreen.ToArray())
            {
                fishOnScreen.Remove(fish);
            }

            foreach (Bullet bullet in bullets.ToArray())
            {
                bullets.Remove(bullet);
            }

            background = Content.Load<Texture2D>("Images/GameBackgroundNew");
            Texture2D characterTexture = Content.Load<Texture2D>("Images/player");
            Texture2D shotgunTexture = Content.Load<Texture2D>("Images/shotgunNew");
            Texture2D fishTexture = Content.Load<Texture2D>("Images/FishAnimationOutline");
            Texture2D bulletTexture = Content.Load<Texture2D>("Images/bullet");

            m_arial = Content.Load<SpriteFont>("Fonts/Arial");

            characterTextureHeight = characterTexture.Height;
            characterTextureWidth = characterTexture.Width;

            // The player sheet is treated as an 8 by 8 grid, so a 1024 by 1024 texture gives 128
            // by 128 frames. Sprite picks the column from its animation index and the row from its
            // animation type.
            this.character = new Sprite(characterTexture)
            {
                position = new Vector2(350, 200),
                Speed = 500f,
                game = game,
                sourceRect = new Rectangle(0, 0, (int)characterTextureWidth / 8, (int)characterTextureHeight / 8),
                animationSpeed = 4.0f,

                controls = new Controls()
                {
                    Left = Keys.A,
                    Right = Keys.D
                },
                fish = new Fish(fishTexture)
                {
                },


            };
            this.shotgun = new Shotgun(shotgunTexture, game)
            {
                origin = new Vector2(0, shotgunTexture.Height / 2),
                bullet = new Bullet(bulletTexture),
                shotFired = Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("Sounds/shoot"),
                fishHit = Content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("Sounds/FishHit"),
                m_arial = m_arial

            };
            // Sprite.Update reads shotgun.currentammunition before spawning, so this link must
            // exist before the first Update.
            character.shotgun = shotgun;

        }




        public void Update(GameTime gameTime, float deltaTime, MouseState currentMouseState, MouseState previousMouseState, Game1.GameState state)
        {
            // The character goes first, so the shotgun receives this frame's position and the fish
            // list already holds any fish spawned this frame.
            character.Update(deltaTime, fishOnScreen, bullets,currentMouseState);

            shotgun.Update(deltaTime, character.position,currentMouseState,previousMouseState, fishOnScreen, bullets,soundVolume);
            // Both checks need an empty magazine and no bullet still in flight, so the last shot
            // can still land. Space ends the run at once; otherwise it ends once game.shotTimer
            // passes 10 seconds.
            if (shotgun.currentammunition <= 0 && bullets.Count <= 0)
            {
                if (Keyboard.GetState().IsKeyDown(Keys.Space))
                {
                    Game1.state = Game1.GameState.GameOver;
                }
            }
            if (shotgun.currentammunition <= 0 && bullets.Count <= 0)
            {
                if(game.shotTimer.Elapsed.TotalSeconds > 10)
                {
                    Game1.state = Game1.GameState.GameOver;
                }
            }
        }
        public void Draw(SpriteBatch _spriteBatch)
        {
  
            _spriteBatch.Draw(background, new Vector2(0, 0), Color.White);
          
            character.Draw(_spriteBatch);
            shotgun.Draw(_spriteBatch);
            // The counter turns red below 5 rounds, uses the singular text at exactly 1, and shows
            // any negative count as 0.
            if (shotgun.currentammunition < 0)
            {
                _spriteBatch.DrawString(m_arial, "0 Bullets left", new Vector2(10, 10), Color.Red);
            }
            else if (shotgun.currentammunition == 1){
                _spriteBatch.DrawString(m_arial, shotgun.currentammunition.ToString() + " Bullet left", new Vector2(10, 10), Color.Red);
            }
            else if (shotgun.currentammunition < 5)
            {
                _spriteBatch.DrawString(m_arial, shotgun.currentammunition.ToString() + " Bullets left", new Vector2(10, 10), Color.Red);
            }
            else
            {
                _spriteBatch.DrawString(m_arial, shotgun.currentammunition.ToString() + " Bullets lefts", new Vector2(10, 10), Color.Black);
            }

            _spriteBatch.DrawString(m_arial, "Score: " + shotgun.currentScore.ToString(), new Vector2(570, 10), Color.Black);
            _spriteBatch.DrawString(m_arial, "Combo: " + shotgun.comboScore.ToString(), new Vector2(10, 50), Color.Black);

            // The overlay tests for no fish left, while Update tests for no bullets left.
            // Elapsed.Seconds is the whole-seconds part, so at 3.7 s the countdown reads 10 - 3 =
            // 7.
            if (shotgun.currentammunition <= 0 && fishOnScreen.Count <= 0)
            {
                _spriteBatch.DrawString(m_arial, "Game over", new Vector2(300, 500), Color.White);
                _spriteBatch.DrawString(m_arial, "press \"space\" to continue", new Vector2(150, 550), Color.White);
                _spriteBatch.DrawString(m_arial, "or wait "+(10 - game.shotTimer.Elapsed.Seconds)+ " Seconds", new Vector2(250, 600), Color.White);
            }
            // Bullets and fish are drawn last, so they appear over the player, the shotgun and the
            // text.
            foreach (Bullet bullet in bullets)
            {
                bullet.Draw(_spriteBatch);
            }
            foreach (Fish fish in fishOnScreen)
            {
                fish.Draw(_spriteBatch);
            }

        }
        /// <summary>
        /// Index 0 is the shotgun's current score and index 1 its combo; Paused.GameOver_Click
        /// reads index 1.
        /// </summary>
        public int[] returnScores()
        {
            return new int[] { shotgun.currentScore, shotgun.comboScore };
        }
    }
}
