/*
 * Builds a main menu whose LoadContent creates five buttons and wires each click to a handler. The
 * handlers switch the static Game1.state, exit the game, or toggle the in-game sound volume.
 * Update passes mouse states and the current volume to every button, and Draw paints the
 * background, the logo and then the buttons. The game field is dereferenced by Update, Draw and
 * the Mute and Close handlers, so it must be assigned before any of them runs.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace PELVENOR.GameState
{
    public class StartMenu : IState
    {
        /// <summary>
        /// Buttons are updated and drawn in the order they are added in LoadContent.
        /// </summary>
        List<Button> buttons = new List<Button>();
        Button startGame, close, credits, controls, mute;
        /// <summary>
        /// Only used as the mute button's starting label; Mute_Click writes mute.Text directly and
        /// never updates this field.
        /// </summary>
        String soundText = "Sound off";
        /// <summary>
        /// Set to true at the start of LoadContent, before any asset is loaded.
        /// </summary>
        public bool loaded;
        Texture2D background, logo;
        public Game1 game;
        public void Initialize()
        {
        }

        public void LoadContent(ContentManager content)
        {
            loaded = true;
            background = content.Load<Texture2D>("Images/MenuBackground");
            logo = content.Load<Texture2D>("Images/Logo");
            startGame = new Button
            {
                texture = content.Load<Texture2D>("Images/Schild"),
                colour = Color.White,
                font = content.Load<SpriteFont>("Fonts/Arial"),
                Text = "New Game",
                position = new Vector2(100, 370),
                click = content.Load<SoundEffect>("Sounds/click"),
            };
            // The hit area is 80% of the texture size, computed with integer division first: a
            // texture 255 wide gives 255 / 10 = 25, then 25 * 8 = 200, not 204.
            startGame.buttonRect = new Rectangle((int)startGame.position.X, (int)startGame.position.Y, startGame.texture.Width / 10 * 8, startGame.texture.Height / 10 * 8);
            startGame.Click += new EventHandler(StartGame_Click);
            buttons.Add(startGame);

            // Controls, Exit and the mute button set left to true, while New Game and Credits keep
            // the default.
            controls = new Button
            {
                texture = content.Load<Texture2D>("Images/Schild"),
                colour = Color.White,
                font = content.Load<SpriteFont>("Fonts/Arial"),
                Text = "Controls",
                position = new Vector2(400, 490),
                left = true,
                click = content.Load<SoundEffect>("Sounds/click"),
            };
            controls.buttonRect = new Rectangle((int)controls.position.X, (int)controls.position.Y, controls.texture.Width / 10 * 8, controls.texture.Height / 10 * 8);
            controls.Click += new EventHandler(Controls_Click);
            buttons.Add(controls);

            credits = new Button
            {
                texture = content.Load<Texture2D>("Images/Schild"),
                colour = Color.White,
                font = content.Load<SpriteFont>("Fonts/Arial"),
                Text = "Credits",
                position = new Vector2(100, 620),
                click = content.Load<SoundEffect>("Sounds/click"),
            };
            credits.buttonRect = new Rectangle((int)credits.position.X, (int)credits.position.Y, credits.texture.Width / 10 * 8, credits.texture.Height / 10 * 8);
            credits.Click += new EventHandler(Credits_Click);
            buttons.Add(credits);

            close = new Button
            {
                texture = content.Load<Texture2D>("Images/Schild"),
                colour = Color.White,
                font = content.Load<SpriteFont>("Fonts/Arial"),
                Text = "Exit",
                position = new Vector2(400, 720),
                left = true,
                click = content.Load<SoundEffect>("Sounds/click"),
            };
            close.buttonRect = new Rectangle((int)close.position.X, (int)close.position.Y, close.texture.Width / 10 * 8, close.texture.Height / 10 * 8);
            close.Click += new EventHandler(Close_Click);
            buttons.Add(close);

            // The mute button sits at the screen origin with small set. Its rectangle is still
            // computed from the full texture like the others.
            mute = new Button
            {
                texture = content.Load<Texture2D>("Images/Schild"),
                colour = Color.White,
                font = content.Load<SpriteFont>("Fonts/Arial"),
                Text = soundText,
                position = new Vector2(0, 0),
                left = true,
                click = content.Load<SoundEffect>("Sounds/click"),
                small = true,
            };
            mute.buttonRect = new Rectangle((int)mute.position.X, (int)mute.position.Y, mute.texture.Width / 10 * 8, mute.texture.Height / 10 * 8);
            mute.Click += new EventHandler(Mute_Click);
            buttons.Add(mute);
        }

        /// <summary>
        /// Changes screens through the shared static Game1.state rather than through the state
        /// parameter passed to Update.
        /// </summary>
        private void Controls_Click(object sender, EventArgs e)
        {
            //controls
            Game1.state = Game1.GameState.ControlsMenu;
        }

        private void Mute_Click(object sender, EventArgs e)
        {
            //mute/unmute
            if (game.ingame.soundVolume == 0)
            {
                game.ingame.soundVolume = 1f;
                mute.Text = "Sound off";
            }
            else if (game.ingame.soundVolume == 1)
            {
                game.ingame.soundVolume = 0f;
                mute.Text = "Sound on";
            }
        }

        private void Credits_Click(object sender, EventArgs e)
        {
            Game1.state = Game1.GameState.Credits;
        }

        private void Close_Click(object sender, EventArgs e)
        {
            game.Exit();
        }

        private void StartGame_Click(object sender, EventArgs e)
        {
            Game1.state = Game1.GameState.Ingame;
        }

        /// <summary>
        /// The deltaTime and state parameters are not used here. Button.Update receives the
        /// previous mouse state before the current one, the reverse of this method's order.
        /// </summary>
        public void Update(GameTime gameTime, float deltaTime, MouseState currentMouseState, MouseState previousMouseState, Game1.GameState state)
        {
            foreach (Button btn in buttons)
                btn.Update(gameTime, previousMouseState, currentMouseState, game.ingame.soundVolume);
        }

        public void Draw(SpriteBatch sprite)
        {
            // Only Draw is called on the SpriteBatch, so the caller must call Begin before this
            // method and End after it. The buttons are drawn last, after the background and the
            // logo (which is shifted 50 pixels up).
            game.GraphicsDevice.Clear(Color.CornflowerBlue);
            sprite.Draw(background, new Vector2(0, 0), Color.White);
            sprite.Draw(logo, new Vector2(0, -50), Color.White);
            foreach (Button btn in buttons)
                btn.Draw(sprite);
        }
    }
}
