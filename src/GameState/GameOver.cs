/*
 * Shows the end-of-run screen. It displays the player's score and highest combo from Game1, an
 * all-time value from a Highscore object, and a Main menu button that sets Game1.state to
 * StartMenu. Every Update passes game.score to highscore.WriteHighscore before handling the
 * button, and every Draw calls ReadHighscore, so the shown best is fetched each frame.
 * Paused.GameOver_Click calls LoadContent here only while loaded is false. The game field must be
 * set before Update or Draw run.
 */
using System;
using System.Collections.Generic;
using American_Fishing;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PELVENOR.GameState
{
    public class GameOver : IState
    {
        public Game1 game;
        private List<Button> buttons = new List<Button>();
        public bool loaded = false;

        private Button mainMenu;
        private Texture2D sign, background;
        SpriteFont m_arial;
       public Highscore highscore = new Highscore();



        public void Initialize()
        {
        }

        public void LoadContent(ContentManager content)
        {
            // loaded is the flag Paused.GameOver_Click checks, so setting it here stops a second
            // call from adding another Main menu button to the list.
            loaded = true;
            background = content.Load<Texture2D>("Images/MenuBackground");
            sign = content.Load<Texture2D>("Images/gameover");
            m_arial = content.Load<SpriteFont>("Fonts/Arial");
            mainMenu = new Button()
            {
                texture = content.Load<Texture2D>("Images/Schild"),
                colour = Color.White,
                font = content.Load<SpriteFont>("Fonts/Arial"),
                Text = "Main menu",
                position = new Vector2(250, 600),
                click = content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("Sounds/click")
            };
            // The hit area is 80% of the texture with integer division first, so a 305-pixel width
            // gives 240.
            mainMenu.buttonRect = new Rectangle((int)mainMenu.position.X, (int)mainMenu.position.Y, mainMenu.texture.Width / 10 * 8, mainMenu.texture.Height / 10 * 8);
            mainMenu.Click += MainMenu_Click;


            buttons.Add(mainMenu);


        }


        private void MainMenu_Click(object sender, System.EventArgs e)
        {
            Game1.state = Game1.GameState.StartMenu;
        }

        public void Update(GameTime gameTime, float deltaTime, MouseState currentMouseState, MouseState previousMouseState, Game1.GameState state)
        {
            // This runs on every frame while this state is updated, not once per game over. What
            // WriteHighscore keeps is decided inside Highscore.
            highscore.WriteHighscore(game.score);
            foreach (var button in buttons)
            {
                button.Update(gameTime, previousMouseState, currentMouseState, game.ingame.soundVolume);
            }

        }
        public void Draw(SpriteBatch sprite)
        {
            game.GraphicsDevice.Clear(Color.CornflowerBlue);

         
            sprite.Draw(background, new Vector2(0, 0), Color.White);
            sprite.Draw(sign, new Vector2(10, 50), Color.White);
            sprite.DrawString(m_arial, "Your score: "+game.score.ToString(), new Vector2(290, 250), Color.White);
            sprite.DrawString(m_arial, "Max combo: " + game.highestCombo.ToString(), new Vector2(280, 350), Color.White);
            // ReadHighscore is called on each draw, so the value can already include the score
            // written by the Update of the same frame.
            sprite.DrawString(m_arial, "All time Highscore: "+highscore.ReadHighscore().ToString(), new Vector2(200, 500), Color.White);

            foreach (var button in buttons)
            {
                button.Draw(sprite);
            }
        }
    }
}
