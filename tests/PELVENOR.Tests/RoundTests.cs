/*
 * Plays rounds of the real game frame by frame. The constructor starts a round from the menu and
 * runs one frame. Each test then drives fish, shots, combos, the magazine, the round's end or the
 * pause screen through TestGame's clicks and waits, with real sleeps where timing matters.
 */
using System.Linq;
using System.Threading;
using PELVENOR.GameState;
using Xunit;

namespace PELVENOR.Tests
{
    public class RoundTests : System.IDisposable
    {
        readonly TestGame play = new TestGame();
        Game1 game => play.game;
        Ingame round => play.game.ingame;

        public RoundTests()
        {
            play.StartRound();
            play.Wait(round);
        }

        public void Dispose() => play.Dispose();

        [Fact]
        public void Fish_SwimOneOnEachFreeTrackAndLeaveAfterCrossing()
        {
            Fish gone = null;
            int most = 0;
            // Watches up to 400 frames for the first fish to vanish, while recording the most fish
            // swimming at once.
            for (int i = 0; i < 400 && gone == null; i++)
            {
                var before = play.Fish.ToArray();
                play.Wait(round);
                most = System.Math.Max(most, play.Fish.Count);
                Assert.Equal(play.Fish.Count, play.Fish.Select(f => f.currenTrack).Distinct().Count());
                Assert.All(play.Fish, f => Assert.True(f.currenTrack.occupied));
                gone = before.FirstOrDefault(f => !play.Fish.Contains(f));
            }
            // At most five fish swim at once, and one that left has crossed, is off either side of
            // the screen and has freed its track.
            Assert.Equal(5, most);
            Assert.NotNull(gone);
            Assert.True(gone.crossed);
            Assert.True(gone.position.X > 800 || gone.position.X < -200);
            Assert.False(gone.currenTrack.occupied);
        }

        [Fact]
        public void Shots_CostRoundsHitFishAndScoreTheirTrack()
        {
            // A left click costs one round and scores the track's points; a pierce costs two
            // rounds and scores double.
            var (points, scored) = play.ShootFish();
            Assert.Equal(71, play.Shotgun.currentammunition);
            Assert.Equal(points, scored);

            (points, scored) = play.ShootFish(pierce: true);
            Assert.Equal(69, play.Shotgun.currentammunition);
            Assert.Equal(points * 2, scored);

            play.UntilBulletsLeave();
            for (int i = 0; i < 9; i++)
            {
                Thread.Sleep(210);
                play.Click(round, 790, 200);
            }
            // Nine clicks 210 ms apart fire only eight bullets and spend eight rounds, 69 down to
            // 61.
            Assert.Equal(8, play.Bullets.Count);
            Assert.Equal(61, play.Shotgun.currentammunition);
        }

        [Fact]
        public void Combo_GrowsByHitsAndGoesIntoTheScoreOnAMissOrAfterThreeSeconds()
        {
            var (points, _) = play.ShootFish();
            Assert.Equal(1, play.Shotgun.comboScore);
            // This frame copies the score and best combo into the game, but the combo of 1 is not
            // yet added to the score.
            play.Wait(round);
            Assert.Equal(1, game.highestCombo);
            Assert.Equal(points, game.score);

            // A shot that misses resets the combo and adds its 1 to the score once its bullet has
            // left.
            Thread.Sleep(210);
            play.Click(round, 790, 200);
            play.UntilBulletsLeave();
            Assert.Equal(0, play.Shotgun.comboScore);
            Assert.Equal(points + 1, play.Shotgun.currentScore);

            Thread.Sleep(210);
            var (more, _) = play.ShootFish();
            Assert.Equal(1, play.Shotgun.comboScore);
            // Without another hit, a frame after three seconds adds the combo to the score
            // instead.
            Thread.Sleep(3100);
            play.Wait(round);
            Assert.Equal(0, play.Shotgun.comboScore);
            Assert.Equal(points + 1 + more + 1, game.score);
            Assert.Equal(1, game.highestCombo);
        }

        [Fact]
        public void Combo_MultiplierDoublesHitsFromTenOn()
        {
            play.Shotgun.comboScore = 10;
            play.Wait(round);
            play.ShootFish();
            // From a combo of 10, a single hit adds 2.
            Assert.Equal(12, play.Shotgun.comboScore);
        }

        [Fact]
        public void Magazine_LastRoundPierceCostsOneAndEmptyingItBanksTheCombo()
        {
            // On the last round, a pierce fires one bullet, drops the count to -10 and raises the
            // score by 4 from a combo of 3; a later left click adds no bullet.
            play.Shotgun.currentammunition = 1;
            play.Shotgun.comboScore = 3;
            play.RightClick(round, 790, 200);
            Assert.Single(play.Bullets);
            Assert.Equal(-10, play.Shotgun.currentammunition);
            Assert.Equal(3 + 1, play.Shotgun.currentScore);
            Thread.Sleep(210);
            play.Click(round, 790, 200);
            Assert.Single(play.Bullets);
        }

        [Fact]
        public void EndOfRound_FishLeaveAndTheGameOverScreenOpensAfterTenSeconds()
        {
            // Once the last round's bullet has left, the fish are gone, but the state stays Ingame
            // until ten seconds pass.
            play.Shotgun.currentammunition = 1;
            play.Click(round, 790, 200);
            play.UntilBulletsLeave();
            play.Wait(round);
            Assert.Empty(play.Fish);
            Assert.Equal(Game1.GameState.Ingame, Game1.state);

            Thread.Sleep(10100);
            play.Wait(round);
            Assert.Equal(Game1.GameState.GameOver, Game1.state);
            Assert.True(game.gameOver.loaded);
        }

        [Fact]
        public void Pause_ResumesSwitchesSoundGoesToMenuOrGivesUp()
        {
            // Pausing takes effect on a full game frame and stops the shot timer. On the pause
            // screen, (300, 300) mutes and (300, 50) resumes.
            game.paused = true;
            game.RunOneFrame();
            var pause = play.Screen<Paused>();
            Assert.False(game.shotTimer.IsRunning);
            play.Click(pause, 300, 300);
            Assert.Equal(0, round.soundVolume);
            play.Click(pause, 300, 50);
            Assert.False(game.paused);
            Assert.True(game.shotTimer.IsRunning);

            game.paused = true;
            // A click at (300, 550) unpauses and returns to the start menu.
            play.Click(pause, 300, 550);
            Assert.False(game.paused);
            Assert.Equal(Game1.GameState.StartMenu, Game1.state);

            play.StartRound();
            var (points, _) = play.ShootFish();
            play.Wait(round);
            game.paused = true;
            // A click at (300, 800) gives up: the game unpauses, the game-over screen loads, and
            // the pending combo of 1 is added to the score.
            play.Click(pause, 300, 800);
            Assert.False(game.paused);
            Assert.Equal(Game1.GameState.GameOver, Game1.state);
            Assert.True(game.gameOver.loaded);
            Assert.Equal(points + 1, game.score);
        }
    }
}
