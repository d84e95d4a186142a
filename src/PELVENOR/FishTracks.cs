/*
 * Holds the five lanes that fish use. Each lane has two bounds, an occupied flag and a points
 * value, and callers can list the unoccupied lanes or look one up by label. Bounds fall from
 * 870–800 to 500–400 as points fall from 5 to 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace PELVENOR
{
    class FishTracks
    {
        public List<FishTrack.Track> fishTracks = new List<FishTrack.Track>()
        {   
            new FishTrack.Track()
            {
                // In each entry lowerBound is the larger number; lanes with larger bounds are
                // worth more points.
                label = "firstTrack",
                lowerBound = 870,
                upperBound = 800,
                occupied = false,
                points = 5,
            },
            new FishTrack.Track()
            {
                label = "secondTrack",
                lowerBound = 800,
                upperBound = 700,
                occupied = false,
                points = 4,
            },

            new FishTrack.Track()
            {
                label = "thirdTrack",
                lowerBound = 700,
                upperBound = 600,
                occupied = false,
                points = 3,
            },
            new FishTrack.Track()
            {
                label = "fourthTrack",
                lowerBound = 600,
                upperBound = 500,
                occupied = false,
                points = 2,
            },
            new FishTrack.Track()
            {
                label = "fifthTrack",
                lowerBound = 500,
                upperBound = 400,
                occupied = false,
                points = 1,
            },
 
        };

        /// <summary>
        /// Builds a new list on each call, in table order; it is empty when every lane is occupied.
        /// </summary>
        public List<FishTrack.Track> FreeTracks()
        {
            var list = new List<FishTrack.Track>();
            foreach (var item in fishTracks)
            {
                if (item.occupied == false)
                {
                    list.Add(item);
                }
            }
            return list;
        }
        public List<FishTrack.Track> GetTracks()
        {
            // Returns the list itself, not a copy, so changes made through it affect this object.
            return fishTracks;
        }
        public FishTrack.Track FindTrackByLabel(string label)
        {
            // Find returns the first lane with a matching label, or the type's default when none
            // matches.
            var track = fishTracks.Find(track => track.GetLabel() == label);
            return track;
        }
    }
}
