using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PELVENOR.GameState;
using Xunit;

// MonoGame wants one Game at a time, Game1.state is static and the highscore goes to the working folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELVENOR.Tests
{
    // Runs the test in a temporary working folder, where the game keeps its highscore file.
    internal class TempFolder : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the folder from before
        /// the change.
        /// </summary>
        readonly string before = Directory.GetCurrentDirectory();
        readonly string folder = Directory.CreateTempSubdirectory("AmericanFishing").FullName;

        public TempFolder() => Directory.SetCurrentDirectory(folder);

        public virtual void Dispose()
        {
            Directory.SetCurrentDirectory(before);
            Directory.Delete(folder, true);
        }
    }

    // The real Game1, set up by MonoGame as Program.Main does, and driven through its screens' Update.
    internal sealed class TestGame : TempFolder
    {
        const BindingFlags AllFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// LoadNewContent is not public, so it is fetched once by reflection.
        /// </summary>
        static readonly MethodInfo loadNewContent = typeof(Game1).GetMethod("LoadNewContent", AllFields);
        public readonly Game1 game = new Game1();

        /// <summary>
        /// The first frame sets up the game and opens the start menu.
        /// </summary>
        public TestGame() => game.RunOneFrame();

        /// <summary>
        /// The game is disposed first; the base then restores the working folder and deletes the
        /// temporary one.
        /// </summary>
        public override void Dispose()
        {
            game.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Single throws unless exactly one field matches, so a name is needed where a type holds
        /// several fields of T.
        /// </summary>
        public static T Field<T>(object owner, string name = null) =>
            (T)owner.GetType().GetFields(AllFields).Single(f => f.FieldType == typeof(T) && (name == null || f.Name == name)).GetValue(owner);

        public T Screen<T>() => Field<T>(game);
        public Shotgun Shotgun => Field<Shotgun>(game.ingame);
        public List<Fish> Fish => Field<List<Fish>>(game.ingame);
        public List<Bullet> Bullets => Field<List<Bullet>>(game.ingame);

        /// <summary>
        /// The arguments are x, y, scroll, then the left, middle, right and two extra buttons.
        /// </summary>
        static MouseState Mouse(int x, int y, ButtonState left = ButtonState.Released, ButtonState right = ButtonState.Released) =>
            new MouseState(x, y, 0, left, ButtonState.Released, right, ButtonState.Released, ButtonState.Released);

        // One frame of a screen, then as Game1.Update: the content of a screen newly switched to is loaded.
        void Frame(IState screen, MouseState current, MouseState previous)
        {
            // Every frame counts as 0.05 s whatever time has passed, so stopwatch-based timers
            // need Thread.Sleep instead.
            screen.Update(new GameTime(), 0.05f, current, previous, Game1.state);
            Switched();
        }

        public void Switched()
        {
            if (Game1.previousState != Game1.state)
                loadNewContent.Invoke(game, null);
            Game1.previousState = Game1.state;
        }

        /// <summary>
        /// Pressed now and released before, so this is exactly one click edge.
        /// </summary>
        public void Click(IState screen, int x, int y) => Frame(screen, Mouse(x, y, ButtonState.Pressed), Mouse(x, y));
        public void RightClick(IState screen, int x, int y) => Frame(screen, Mouse(x, y, right: ButtonState.Pressed), Mouse(x, y));

        /// <summary>
        /// A frame with no buttons down and the mouse in the right half at the top edge.
        /// </summary>
        public void Wait(IState screen) => Frame(screen, Mouse(420, 0), Mouse(420, 0));

        /// <summary>
        /// Hits New Game at (100, 370).
        /// </summary>
        public void StartRound() => Click(Screen<StartMenu>(), 150, 400);

        // Lays a fish that has swum in, stopped, around the aim at (450, 600) and the shot's start, shoots it
        // and plays on until the fish is gone; gives its track's points and what the hit scored.
        public (int points, int scored) ShootFish(bool pierce = false)
        {
            for (int i = 0; i < 20 && Fish.Count == 0; i++)
                Wait(game.ingame);
            var fish = Fish.First();
            // The fish is stopped and its hit box widened so the shot cannot miss.
            fish.Speed = 0;
            fish.position = new Vector2(180, 380);
            fish.rect = new Rectangle(250, 300, 450, 400);
            int before = Shotgun.currentScore;
            if (pierce)
                RightClick(game.ingame, 450, 600);
            else
                Click(game.ingame, 450, 600);
            // Allows up to 20 frames for the hit fish to leave, plus one more for the list to drop
            // it.
            for (int i = 0; i < 20 && fish.inGame; i++)
                Wait(game.ingame);
            Wait(game.ingame);
            Assert.DoesNotContain(fish, Fish);
            return (fish.currenTrack.points, Shotgun.currentScore - before);
        }

        // Frames of the round until no bullet flies.
        public void UntilBulletsLeave()
        {
            // Allows up to 100 frames before the assert.
            for (int i = 0; i < 100 && Bullets.Count > 0; i++)
                Wait(game.ingame);
            Assert.Empty(Bullets);
        }
    }
}
