/*
 * Data holder pairing an integer range with a label, occupied flag and points value.
 */
namespace PELVENOR.FishTrack
{
    public class Track
    {
        public int lowerBound { get;set; }
        public int upperBound { get; set; }
        public string label;
        public bool occupied;
        public int points;

        public string GetLabel()
        {
            return label;
        }
    }
}
