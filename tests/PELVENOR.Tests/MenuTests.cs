/*
 * Drives the real game's start menu, controls, credits and game-over screens through TestGame.
 * Each click runs one Update frame of the given screen, and the content of a newly switched screen
 * is loaded afterwards. Each test gets a fresh game in its own temporary folder, and because
 * Game1.state is static, the tests run one at a time.
 */
using American_Fishing;
using Microsoft.Xna.Framework.Media;
using PELVENOR.GameState;
using Xunit;

namespace PELVENOR.Tests
{
    public class MenuTests : System.IDisposable
    {
        readonly TestGame play = new TestGame();
        Game1 game => play.game;

        public void Dispose() => play.Dispose();

        [Fact]
        public void Start_OpensTheStartMenuWithItsMusic()
        {
            Assert.Equal(Game1.GameState.StartMenu, Game1.state);
            Assert.True(play.Screen<StartMenu>().loaded);
            Assert.Equal("American Fishing", game.Window.Title);
            Assert.Equal(800, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(1000, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.True(MediaPlayer.IsRepeating);
        }

        [Fact]
        public void StartMenu_NewGameSoundAndExit()
        {
            var menu = play.Screen<StartMenu>();
            var mute = TestGame.Field<Button>(menu, "mute");
            // A click at (20, 20) toggles the sound: the first sets volume 0 with the label
            // offering to turn it back on, and the second restores volume 1.
            play.Click(menu, 20, 20);
            Assert.Equal(0, game.ingame.soundVolume);
            Assert.Equal("Sound on", mute.Text);
            play.Click(menu, 20, 20);
            Assert.Equal(1, game.ingame.soundVolume);
            Assert.Equal("Sound off", mute.Text);

            // Score and combo are set to nonzero values so the test can see that starting a round
            // resets both and loads a full 72 rounds.
            game.score = 9;
            game.highestCombo = 4;
            play.StartRound();
            Assert.Equal(Game1.GameState.Ingame, Game1.state);
            Assert.Equal(0, game.score);
            Assert.Equal(0, game.highestCombo);
            Assert.Equal(72, play.Shotgun.currentammunition);

            bool exiting = false;
            game.Exiting += (sender, e) => exiting = true;
            play.Click(menu, 450, 750);
            // The exit click goes only through the menu's Update, so a full game frame runs before
            // the Exiting handler is checked.
            game.RunOneFrame();
            Assert.True(exiting);
        }

        [Fact]
        public void ControlsAndCredits_OpenFromTheMenuAndBackReturns()
        {
            var menu = play.Screen<StartMenu>();
            play.Click(menu, 450, 520);
            Assert.Equal(Game1.GameState.ControlsMenu, Game1.state);
            play.Click(play.Screen<ControlsMenu>(), 300, 800);
            Assert.Equal(Game1.GameState.StartMenu, Game1.state);
            play.Click(menu, 150, 650);
            Assert.Equal(Game1.GameState.Credits, Game1.state);
            play.Click(play.Screen<Credits>(), 300, 800);
            Assert.Equal(Game1.GameState.StartMenu, Game1.state);
        }

        [Fact]
        public void GameOver_ShowsTheKeptHighscoreAndReturnsToTheMenu()
        {
            // With 20 stored and a round ending on 25, the game-over screen must keep 25 as the
            // highscore. Switched is called by hand because the state is set directly rather than
            // by a click.
            new Highscore().WriteHighscore(20);
            game.score = 25;
            Game1.state = Game1.GameState.GameOver;
            play.Switched();
            var gameOver = game.gameOver;
            play.Wait(gameOver);
            Assert.Equal(25, gameOver.highscore.ReadHighscore());

            play.Click(gameOver, 300, 650);
            Assert.Equal(Game1.GameState.StartMenu, Game1.state);
        }
    }
}
