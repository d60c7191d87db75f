/*
 * Maps award title numbers 1 through 11 to display names, the same range Stats.decideAwardTitle
 * assigns, with 1 the hardest title to earn.
 */
using System;
using System.Collections.Generic;

namespace Platformer
{
    public class AwardTitle
    {
        public Dictionary<int, string> dictionary;
        public AwardTitle() {
            // Add throws on a duplicate key, so each number may appear only once.
            dictionary = new Dictionary<int, String>();
            dictionary.Add(1, "THE RUNNER");
            dictionary.Add(2, "THE MASTER");
            dictionary.Add(3, "THE TURTLE");
            dictionary.Add(4, "THE HIGHLANDER");
            dictionary.Add(5, "THE DETERMINED");
            dictionary.Add(6, "THE SUPERCHARGED");
            dictionary.Add(7, "THE KANGAROO");
            dictionary.Add(8, "THE LEMMING");
            dictionary.Add(9, "THE APPRENTICE");
            dictionary.Add(10, "THE NOVICE");
            dictionary.Add(11, "THE NEWB");
        }
    }
}
