/*
 * Plain data holder: a name, an integer array, and a jagged array of string-to-int dictionaries.
 */
using System.Collections.Generic;

namespace WorldOfQualevia.Clothes
{
    public class ClothesGroupConfig
    {
        public string name { get; set; }
        public int[] matchItems { get; set; }
        public Dictionary<string, int>[][] config { get; set; }
    }
}
