/*
 * Checks that the stored highscore only ever grows, and that a missing or non-numeric file in the
 * temporary working folder reads back as zero.
 */
using System.IO;
using American_Fishing;
using Xunit;

namespace PELVENOR.Tests
{
    public class HighscoreTests : System.IDisposable
    {
        readonly TempFolder folder = new TempFolder();

        public void Dispose() => folder.Dispose();

        [Fact]
        public void Highscore_IsWrittenOnlyWhenBeatenAndReadBack()
        {
            new Highscore().WriteHighscore(30);
            // A lower score written after a higher one must leave the stored 30 in place.
            new Highscore().WriteHighscore(20);
            Assert.Equal(30, new Highscore().ReadHighscore());
        }

        [Fact]
        public void Highscore_MissingOrUnreadableFileCountsAsZero()
        {
            Assert.Equal(0, new Highscore().ReadHighscore());
            File.WriteAllText("AmericanFishing.json", "not a score");
            Assert.Equal(0, new Highscore().ReadHighscore());
        }
    }
}
