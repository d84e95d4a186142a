/*
 * Keeps one best score in a local file as a string of base-2 digits. WriteHighscore replaces the
 * file only when the new score beats what ReadHighscore returns, and a missing or unparseable file
 * reads as 0.
 */
using System;
using System.IO;

namespace American_Fishing
{
    public class Highscore
    {
        private readonly string file = "AmericanFishing.json";
        public int score;

        public void WriteHighscore(int score)
        {
            if (score> ReadHighscore())
            {
                using StreamWriter sw = new StreamWriter(File.Open(file, FileMode.Create));
                sw.Write(Convert.ToString(score, 2)); 
                sw.Close();
            }
        }
        public int ReadHighscore()
        {
            if (File.Exists(file))
            {
                try
                {
                    var text = File.ReadAllText(file);
                    // Parses base 2, so "101" gives 5, and caches the result in score.
                    score = Convert.ToInt32(text, 2);
                    return score;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            return 0;
        }
    }
}
