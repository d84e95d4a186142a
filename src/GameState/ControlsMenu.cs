/*
 * Shows the controls screen. LoadContent loads a background, a controls image and one Back button.
 * Update passes mouse input to that button each frame, and Draw paints the screen. Clicking Back
 * only writes StartMenu into the static Game1.state, which is how this screen hands control back.
 * The game field must be assigned before Update runs, because the button's volume is read through
 * game.ingame.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PELVENOR.GameState
{
    class ControlsMenu : IState
    {
        private List<Button> buttons = new List<Button>();
        private Button mainMenu;
        public bool loaded = false;
        private Texture2D background;
        private Texture2D sign;
        public Game1 game;
        public void Initialize()
        {
        }

        public void LoadContent(ContentManager content)
        {
            loaded = true;
            background = content.Load<Texture2D>("Images/MenuBackground");
            sign = content.Load<Texture2D>("Images/controlsMenu");
            mainMenu = new Button()
            {
                texture = content.Load<Texture2D>("Images/Schild"),
                colour = Color.White,
                font = content.Load<SpriteFont>("Fonts/Arial"),
                Text = "Back",
                position = new Vector2(250, 750),
                click =content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("Sounds/click")
            };
            // The hit area is 80% of the texture size, and the division happens first: a
            // 305-pixel-wide texture gives 305 / 10 * 8 = 30 * 8 = 240.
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
            foreach (var button in buttons)
            {
                // Button.Update takes the previous mouse state before the current one, the reverse
                // of this method's own parameter order.
                button.Update(gameTime, previousMouseState, currentMouseState,game.ingame.soundVolume);
            }

        }

        public void Draw(SpriteBatch sprite)
        {
            // Clearing comes first, then the background, sign and buttons are drawn in that order,
            // so later ones appear on top.
            sprite.GraphicsDevice.Clear(Color.CornflowerBlue);
            sprite.Draw(background, new Vector2(0, 0), Color.White);
            sprite.Draw(sign, new Vector2(10, 50), Color.White);
            foreach (var button in buttons)
            {
                button.Draw(sprite);
            }
        }
    }
}
