/*
 * Shows the pause overlay: buttons to resume, toggle sound, go to the main menu, and give up. It
 * keeps no paused flag of its own; every handler except the sound toggle clears game.paused. Sound
 * is a 0/1 switch on ingame.soundVolume, and the sound button's label is rebuilt from that value
 * on each Update. Both ingame and game must be assigned before LoadContent, which reads
 * ingame.soundVolume for the first label.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PELVENOR.GameState
{
    class Paused : IState
    {
        public Ingame ingame;
        private List<Button> buttons = new List<Button>();
        private Button resume;
        private Button mainMenu;
        private Button gameOver;
        private Button sound;
        private string soundText = "";
        public bool loaded = false;
        public Game1 game;

        public void Initialize()
        {
        }

        public void LoadContent(ContentManager content)
        {
            loaded = true;

            // The label names the action, not the current state: a volume of 1 shows "Sound Off",
            // and any other value shows "Sound On".
            if (ingame.soundVolume == 1)
            {
                soundText = "Sound Off";
            }
            else { soundText = "Sound On"; }

            // The four buttons share x = 250 and stack at y 0, 250, 500 and 750. Each has a hit
            // rectangle of 80% of its texture.
            resume = new Button()
            {
                texture = content.Load<Texture2D>("Images/Schild"),
                colour = Color.White,
                font = content.Load<SpriteFont>("Fonts/Arial"),
                Text = "Resume",
                position = new Vector2(250, 0),
                click = content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("Sounds/click")
            };
            resume.buttonRect = new Rectangle((int)resume.position.X, (int)resume.position.Y, resume.texture.Width / 10 * 8, resume.texture.Height / 10 * 8);
            resume.Click += Resume_Click;


            buttons.Add(resume);

            sound = new Button()
            {
                texture = content.Load<Texture2D>("Images/Schild"),
                colour = Color.White,
                font = content.Load<SpriteFont>("Fonts/Arial"),
                Text = soundText,
                position = new Vector2(250, 250),
                left = true,
                click = content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("Sounds/click")
            };
            sound.buttonRect = new Rectangle((int)sound.position.X, (int)sound.position.Y, sound.texture.Width / 10 * 8, sound.texture.Height / 10 * 8);
            sound.Click += Sound_Click;

            buttons.Add(sound);

            mainMenu = new Button()
            {
                texture = content.Load<Texture2D>("Images/Schild"),
                colour = Color.White,
                font = content.Load<SpriteFont>("Fonts/Arial"),
                Text = "Menu",
                position = new Vector2(250, 500),
                click = content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("Sounds/click")
            };
            mainMenu.buttonRect = new Rectangle((int)mainMenu.position.X, (int)mainMenu.position.Y, mainMenu.texture.Width / 10 * 8, mainMenu.texture.Height / 10 * 8);
            mainMenu.Click += MainMenu_Click;


            buttons.Add(mainMenu);

            gameOver = new Button()
            {
                texture = content.Load<Texture2D>("Images/Schild"),
                colour = Color.White,
                font = content.Load<SpriteFont>("Fonts/Arial"),
                Text = "Give up",
                position = new Vector2(250, 750),
                left = true,
                click = content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("Sounds/click")
            };
            gameOver.buttonRect = new Rectangle((int)gameOver.position.X, (int)gameOver.position.Y, gameOver.texture.Width / 10 * 8, gameOver.texture.Height / 10 * 8);
            gameOver.Click += GameOver_Click;


            buttons.Add(gameOver);




        }

        private void Sound_Click(object sender, System.EventArgs e)
        {

            // Only exact 0 and 1 are flipped; any other volume value is left unchanged.
            if (ingame.soundVolume == 0)
            {
                ingame.soundVolume = 1;
            }
            else if (ingame.soundVolume == 1)
            {
                ingame.soundVolume = 0;
            }

        }

        private void GameOver_Click(object sender, System.EventArgs e)
        {
            // Before switching, the current combo (index 1 of returnScores) is added to
            // game.score; for example, a score of 40 with a combo of 6 becomes 46.
            game.score = game.score + game.ingame.returnScores()[1];
            Game1.state = Game1.GameState.GameOver;
            // GameOver is loaded on demand, and its loaded flag keeps a repeat give-up from adding
            // a second Main menu button to its list.
            if (!game.gameOver.loaded)
            {
                game.gameOver.LoadContent(game.Content);
            }
            game.paused = false;

        }

        private void MainMenu_Click(object sender, System.EventArgs e)
        {

            // Nothing in the run is reset here; Ingame.LoadContent is what clears the score and
            // the fish and bullet lists.
            Game1.state = Game1.GameState.StartMenu;

            game.paused = false;
        }

        private void Resume_Click(object sender, System.EventArgs e)
        {
            // Start is called on game.shotTimer, the timer Ingame compares against 10 seconds to
            // end a run.
            game.shotTimer.Start();
            game.paused = false;
        }

        public void Update(GameTime gameTime, float deltaTime, MouseState currentMouseState, MouseState previousMouseState, Game1.GameState state)
        {
            foreach (var button in buttons)
            {
                // The sound button is found by its label, so its text must stay one of these two
                // strings. The label is set before button.Update, so a click this frame flips the
                // volume and the new label appears next frame.
                if (button.Text == "Sound Off" || button.Text == "Sound On")
                {
                    if (ingame.soundVolume == 1)
                        button.Text = "Sound Off";
                    else
                        button.Text = "Sound On";
                }
                button.Update(gameTime, previousMouseState, currentMouseState, game.ingame.soundVolume);
            }

        }

        public void Draw(SpriteBatch sprite)
        {
            // Nothing is cleared here, so the buttons are drawn over whatever the frame already
            // holds.
            foreach (var button in buttons)
            {
                button.Draw(sprite);
            }
        }
    }
}
