/*
 * The game host builds one object per screen (start menu, controls, credits, in-game, game over)
 * plus a pause overlay, and gives each a back-reference to itself. Every frame it sends Update and
 * Draw to the object matching the static state field. Screens switch by changing state; after
 * their update the host compares it with previousState and loads the new screen's content. Escape
 * toggles a pause that freezes screen updates, stops the shared shotTimer and draws the overlay on
 * top. It also holds score, highestCombo and shotTimer, which Shotgun writes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Diagnostics;

namespace PELVENOR
{
    public class Game1 : Game
    {
        /// <summary>
        /// The values the host switches on; Ingame is the only state in which Escape can pause.
        /// </summary>
        public enum GameState { StartMenu, ControlsMenu, Credits, Ingame, GameOver };

        private SpriteBatch _spriteBatch;
        /// <summary>
        /// Public getter so Fish can read the back buffer size for its bounds checks.
        /// </summary>
        public GraphicsDeviceManager _graphics { get; private set; }
        private MouseState previousMouseState;
        private KeyboardState previousKey;
        /// <summary>
        /// Measures time since the last shot; Shotgun restarts it on each shot and compares it to
        /// the combo timeout, and it is stopped while paused so a pause does not end a combo.
        /// </summary>
        public Stopwatch shotTimer = new Stopwatch();
        
        private PELVENOR.GameState.StartMenu startMenu = new PELVENOR.GameState.StartMenu();
        public PELVENOR.GameState.Ingame ingame = new PELVENOR.GameState.Ingame();
        PELVENOR.GameState.Credits credits = new PELVENOR.GameState.Credits();
        PELVENOR.GameState.ControlsMenu controlsMenu = new PELVENOR.GameState.ControlsMenu();
        public PELVENOR.GameState.GameOver gameOver = new PELVENOR.GameState.GameOver();
        PELVENOR.GameState.Paused pauseGame = new PELVENOR.GameState.Paused();

        public int score;
        public int highestCombo;
        public bool paused;
        Song music;

        /// <summary>
        /// Static, so screen objects can switch screens by assigning it; previousState holds the
        /// value from the end of the last unpaused Update.
        /// </summary>
        public static GameState state;
        public static GameState previousState;
        public Game1()
        {
            _graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void Initialize()
        {
            Window.Title = "American Fishing";
           
            // Set before base.Initialize, which calls LoadContent, so the switch there loads the
            // start menu's content.
            state = GameState.StartMenu;
            base.Initialize();
            startMenu.game = this;
            credits.game = this;
            ingame.game = this;
            controlsMenu.game = this;
            gameOver.game = this;
            pauseGame.game = this;
            pauseGame.ingame = ingame;

            
            
            previousMouseState = Mouse.GetState();
            previousKey = Keyboard.GetState();

            // The 800 by 1000 size matches the bounds hard-coded in Bullet and the 400 midpoint
            // used by Shotgun.
            _graphics.PreferredBackBufferWidth = 800;
            _graphics.PreferredBackBufferHeight = 1000;
            _graphics.ApplyChanges();
        }

        protected override void LoadContent()
        {
            _spriteBatch = new SpriteBatch(GraphicsDevice);

            music = Content.Load<Song>("Sounds/menuMusic");

            
            MediaPlayer.IsRepeating = true;
            // Music starts silent; Update sets the real volume on its first run.
            MediaPlayer.Volume = 0;
            MediaPlayer.Play(music);

            switch (state)
            {
                case GameState.StartMenu:
                    startMenu.LoadContent(Content);
                    break;

                case GameState.Ingame:
                    ingame.LoadContent(Content);
                    break;

                case GameState.GameOver:
                    gameOver.LoadContent(Content);
                    break;
                case GameState.Credits:
                    credits.LoadContent(Content);
                    break;
                case GameState.ControlsMenu:
                    controlsMenu.LoadContent(Content);
                    break;
            }

            // With soundVolume at 1, the first Update sets the music volume to 0.2.
            ingame.soundVolume = 1;
        }

        protected override void Update(GameTime gameTime)
        {
            MediaPlayer.Volume = 0.2f * ingame.soundVolume;

            //pause and unpause the game
            if (paused == false && state == GameState.Ingame && previousKey.IsKeyUp(Keys.Escape))
            {
                // Pausing needs Escape newly pressed (up last frame) or the gamepad Back button,
                // and only happens during play.
                if ((GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed ||
                    Keyboard.GetState().IsKeyDown(Keys.Escape)))
                {
                    paused = true;
                }
            }
            else if (paused == true && previousKey.IsKeyUp(Keys.Escape))
            {
                // Unpausing works in any state and resumes shotTimer with Start, so its elapsed
                // time is kept.
                if (Keyboard.GetState().IsKeyDown(Keys.Escape))
                {
                    paused = false;
                    shotTimer.Start();
                }
            }

            // Saved after both checks, so a single Escape press toggles pause once even while
            // held.
            previousKey = Keyboard.GetState();
            var deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            MouseState currentMouseState;
            currentMouseState = Mouse.GetState();

            // While paused no screen updates, so the game world stays frozen.
            if (paused == false)
            {
                switch (state)
                {
                    case GameState.StartMenu:
                        startMenu.Update(gameTime, deltaTime, currentMouseState, previousMouseState, state);
                        break;

                    case GameState.Ingame:
                        ingame.Update(gameTime, deltaTime, currentMouseState, previousMouseState, state);
                        break;

                    case GameState.GameOver:
                        gameOver.Update(gameTime, deltaTime, currentMouseState, previousMouseState, state);
                        break;
                    case GameState.Credits:
                        credits.Update(gameTime, deltaTime, currentMouseState, previousMouseState, state);
                        break;
                    case GameState.ControlsMenu:
                        controlsMenu.Update(gameTime, deltaTime, currentMouseState, previousMouseState, state);
                        break;
                }

                //load new content after state change
                if (previousState != state)
                {
                    // The screen that changed state has already run this frame; loading here
                    // prepares the new screen before this frame's Draw and its first Update.
                    LoadNewContent();
                }
                previousState = state;
            }

            if (paused == true)
            {
                // Stopped on every paused frame, so combo time does not run during a pause.
                shotTimer.Stop();

                // The pause overlay's content loads on the first pause only.
                if (pauseGame.loaded == false)
                {
                    pauseGame.LoadContent(Content);
                }
                pauseGame.Update(gameTime, deltaTime, currentMouseState, previousMouseState, state);
            }




            // Becomes the previous state for the next frame's press-edge checks.
            previousMouseState = Mouse.GetState();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            _spriteBatch.Begin();

            switch (state)
            {
                case GameState.StartMenu:
                    startMenu.Draw(_spriteBatch);
                    break;

                case GameState.Ingame:
                    ingame.Draw(_spriteBatch);
                    break;

                case GameState.GameOver:
                    gameOver.Draw(_spriteBatch);
                    break;

                case GameState.Credits:
                    credits.Draw(_spriteBatch);
                    break;
                case GameState.ControlsMenu:
                    controlsMenu.Draw(_spriteBatch);
                    break;
            }

            // Drawn after the screen within the same batch, so the overlay appears on top.
            if (paused == true)
            {
                pauseGame.Draw(_spriteBatch);
            }
            _spriteBatch.End();

            base.Draw(gameTime);
        }
        //Make sure resources are only loaded if they have not been already
        private void LoadNewContent()
        {
            switch (state)
            {
                case GameState.StartMenu:
                    if (!startMenu.loaded)
                    {
                        startMenu.LoadContent(Content);
                    }
                    break;
                case GameState.Ingame:
                    // Ingame content is loaded on every entry, without the loaded check the other
                    // screens use, so its setup runs again each time play starts.
                    ingame.LoadContent(Content);
                    break;
                case GameState.GameOver:
                    if (!gameOver.loaded)
                    {
                        gameOver.LoadContent(Content);
                    }
                    break;
                case GameState.Credits:
                    if (!credits.loaded)
                    {
                        credits.LoadContent(Content);
                    }
                    break;
                case GameState.ControlsMenu:
                    if (!controlsMenu.loaded)
                    {
                        controlsMenu.LoadContent(Content);
                    }
                    break;
            }
        }
    }
}
