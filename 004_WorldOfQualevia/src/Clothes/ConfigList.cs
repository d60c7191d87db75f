/*
 * Holds fixed clothing data as three group configurations, one per public field, each pairing a
 * name with a zeroed three-slot int array and a grid of entries. The grid is indexed first by
 * colour variant and then by a position from 0 to 4. Every entry is a dictionary from feature
 * names to 0 or 1, and all fifteen entries within one group share the same key set. Nothing here
 * reads or changes the data; callers reach it through the fields of a ConfigList instance, which
 * builds its own copies when constructed.
 */
using System.Collections.Generic;

namespace WorldOfQualevia.Clothes
{
    /// <summary>
    /// The field initializers run on every construction of ConfigList, so each instance gets
    /// separate arrays and dictionaries. Changing a matchItems slot or a dictionary value on one
    /// instance leaves every other instance untouched. A key repeated inside any one dictionary
    /// initializer would make the Add call throw ArgumentException while the object is being built,
    /// and no instance would be created. Keep that in mind when adding or renaming features.
    /// </summary>
    public class ConfigList
    {
        /// <summary>
        /// The coat group is addressed as config[v][i], where v runs 0 to 2 in the order of the
        /// inline colour labels and i runs 0 to 4. For example, config[1][2] is white entry 2,
        /// giving sleeves 0, belt 0, collar 1, hemline 1, buttons 1 and pockets 1. An index outside
        /// those ranges throws IndexOutOfRangeException. matchItems starts as three zeros, the same
        /// count as the colour variants. These entries have "buttons" but no "stripes", so reading
        /// "stripes" with the indexer throws KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        public ClothesGroupConfig groupConfig0 = new ClothesGroupConfig
        {
            name  = "coat",
            matchItems = new int[3],
            config= new[] //coat
            {
                new[] //brown
                {
                    new Dictionary<string, int> // 0
                    {
                        {"sleeves", 1},
                        {"belt", 1},
                        {"collar", 0},
                        {"hemline", 1},
                        {"buttons", 1},
                        {"pockets", 1}
                    },
                    new Dictionary<string, int> // 1
                    {
                        {"sleeves", 0},
                        {"belt", 1},
                        {"collar", 0},
                        {"hemline", 1},
                        {"buttons", 1},
                        {"pockets", 0}
                    },
                    new Dictionary<string, int> // 2
                    {
                        {"sleeves", 1},
                        {"belt", 0},
                        {"collar", 1},
                        {"hemline", 1},
                        {"buttons", 0},
                        {"pockets", 1}
                    },
                    new Dictionary<string, int> // 3
                    {
                        {"sleeves", 1},
                        {"belt", 0},
                        {"collar", 0},
                        {"hemline", 0},
                        {"buttons", 1},
                        {"pockets", 0}
                    },
                    new Dictionary<string, int> // 4
                    {
                        {"sleeves", 0},
                        {"belt", 1},
                        {"collar", 1},
                        {"hemline", 0},
                        {"buttons", 0},
                        {"pockets", 1}
                    },
                },
                new[] //white
                {
                    new Dictionary<string, int> // 0
                    {
                        {"sleeves", 0},
                        {"belt", 1},
                        {"collar", 1},
                        {"hemline", 0},
                        {"buttons", 1},
                        {"pockets", 0}
                    },
                    new Dictionary<string, int> // 1
                    {
                        {"sleeves", 1},
                        {"belt", 1},
                        {"collar", 0},
                        {"hemline", 0},
                        {"buttons", 0},
                        {"pockets", 0}
                    },
                    new Dictionary<string, int> // 2
                    {
                        {"sleeves", 0},
                        {"belt", 0},
                        {"collar", 1},
                        {"hemline", 1},
                        {"buttons", 1},
                        {"pockets", 1}
                    },
                    new Dictionary<string, int> // 3
                    {
                        {"sleeves", 1},
                        {"belt", 0},
                        {"collar", 1},
                        {"hemline", 0},
                        {"buttons", 0},
                        {"pockets", 0}
                    },
                    new Dictionary<string, int> // 4
                    {
                        {"sleeves", 0},
                        {"belt", 1},
                        {"collar", 0},
                        {"hemline", 1},
                        {"buttons", 1},
                        {"pockets", 1}
                    },
                },
                new[] //dark
                {
                    new Dictionary<string, int> // 0
                    {
                        {"sleeves", 1},
                        {"belt", 1},
                        {"collar", 0},
                        {"hemline", 1},
                        {"buttons", 0},
                        {"pockets", 0}
                    },
                    new Dictionary<string, int> // 1
                    {
                        {"sleeves", 1},
                        {"belt", 0},
                        {"collar", 0},
                        {"hemline", 0},
                        {"buttons", 1},
                        {"pockets", 1}
                    },
                    new Dictionary<string, int> // 2
                    {
                        {"sleeves", 0},
                        {"belt", 1},
                        {"collar", 1},
                        {"hemline", 0},
                        {"buttons", 0},
                        {"pockets", 1}
                    },
                    new Dictionary<string, int> // 3
                    {
                        {"sleeves", 1},
                        {"belt", 0},
                        {"collar", 0},
                        {"hemline", 1},
                        {"buttons", 1},
                        {"pockets", 0}
                    },
                    new Dictionary<string, int> // 4
                    {
                        {"sleeves", 0},
                        {"belt", 0},
                        {"collar", 1},
                        {"hemline", 1},
                        {"buttons", 1},
                        {"pockets", 0}
                    },
                }
            }
        };

        /// <summary>
        /// The dress group has the same three-by-five shape as the coat group. It keeps five of the
        /// coat keys and uses "stripes" in place of "buttons", so code that must work across both
        /// groups cannot rely on either of those two keys. The entries cover the full range of
        /// totals: white entry 0 is all six zeros and dark entry 0 is all six ones. In between,
        /// brown entry 3 sums to 1+1+0+1+1+0 = 4. matchItems again starts as three zeros.
        /// </summary>
        public ClothesGroupConfig groupConfig1 = new ClothesGroupConfig
        {
            name = "dress",
            matchItems = new int[3],
            config = new[]
            {
                //dress
                new[] //brown
                {
                    new Dictionary<string, int> // 0
                    {
                        {"sleeves", 1},
                        {"belt", 0},
                        {"collar", 0},
                        {"hemline", 1},
                        {"stripes", 0},
                        {"pockets", 0}
                    },
                    new Dictionary<string, int> // 1
                    {
                        {"sleeves", 1},
                        {"belt", 0},
                        {"collar", 0},
                        {"hemline", 0},
                        {"stripes", 1},
                        {"pockets", 1}
                    },
                    new Dictionary<string, int> // 2
                    {
                        {"sleeves", 0},
                        {"belt", 1},
                        {"collar", 1},
                        {"hemline", 0},
                        {"stripes", 0},
                        {"pockets", 1}
                    },
                    new Dictionary<string, int> // 3
                    {
                        {"sleeves", 1},
                        {"belt", 1},
                        {"collar", 0},
                        {"hemline", 1},
                        {"stripes", 1},
                        {"pockets", 0}
                    },
                    new Dictionary<string, int> // 4
                    {
                        {"sleeves", 0},
                        {"belt", 0},
                        {"collar", 1},
                        {"hemline", 1},
                        {"stripes", 0},
                        {"pockets", 0}
                    },
                },
                new[] //white
                {
                    new Dictionary<string, int> // 0
                    {
                        {"sleeves", 0},
                        {"belt", 0},
                        {"collar", 0},
                        {"hemline", 0},
                        {"stripes", 0},
                        {"pockets", 0}
                    },
                    new Dictionary<string, int> // 1
                    {
                        {"sleeves", 1},
                        {"belt", 0},
                        {"collar", 1},
                        {"hemline", 1},
                        {"stripes", 0},
                        {"pockets", 1}
                    },
                    new Dictionary<string, int> // 2
                    {
                        {"sleeves", 0},
                        {"belt", 0},
                        {"collar", 0},
                        {"hemline", 0},
                        {"stripes", 1},
                        {"pockets", 1}
                    },
                    new Dictionary<string, int> // 3
                    {
                        {"sleeves", 0},
                        {"belt", 1},
                        {"collar", 0},
                        {"hemline", 1},
                        {"stripes", 1},
                        {"pockets", 0}
                    },
                    new Dictionary<string, int> // 4
                    {
                        {"sleeves", 1},
                        {"belt", 1},
                        {"collar", 1},
                        {"hemline", 0},
                        {"stripes", 0},
                        {"pockets", 0}
                    },
                },
                new[] //dark
                {
                    new Dictionary<string, int> // 0
                    {
                        {"sleeves", 1},
                        {"belt", 1},
                        {"collar", 1},
                        {"hemline", 1},
                        {"stripes", 1},
                        {"pockets", 1}
                    },
                    new Dictionary<string, int> // 1
                    {
                        {"sleeves", 0},
                        {"belt", 1},
                        {"collar", 0},
                        {"hemline", 1},
                        {"stripes", 0},
                        {"pockets", 1}
                    },
                    new Dictionary<string, int> // 2
                    {
                        {"sleeves", 1},
                        {"belt", 0},
                        {"collar", 0},
                        {"hemline", 1},
                        {"stripes", 1},
                        {"pockets", 0}
                    },
                    new Dictionary<string, int> // 3
                    {
                        {"sleeves", 1},
                        {"belt", 0},
                        {"collar", 1},
                        {"hemline", 0},
                        {"stripes", 0},
                        {"pockets", 1}
                    },
                    new Dictionary<string, int> // 4
                    {
                        {"sleeves", 0},
                        {"belt", 1},
                        {"collar", 1},
                        {"hemline", 0},
                        {"stripes", 1},
                        {"pockets", 0}
                    },
                }
            }
        };

        /// <summary>
        /// The socks group keeps the three-by-five shape but uses only four keys: cuffs, bow, heel
        /// and toe. None of the six coat or dress keys appear, so an indexer lookup such as
        /// "sleeves" throws KeyNotFoundException here. Every brown entry has exactly two ones;
        /// entry 0, for instance, sets bow and toe. White entry 1 and dark entry 1 hold identical
        /// values (all ones), as do white entry 2 and dark entry 2 (all zeros). For those pairs,
        /// only the variant index tells them apart, not the dictionary contents.
        /// </summary>
        public ClothesGroupConfig groupConfig2 = new ClothesGroupConfig
        {
            name = "socks",
            matchItems = new int[3],
            config = new[]
            {
                //socks
                new[] //brown
                {
                    new Dictionary<string, int> //0
                    {
                        {"cuffs", 0},
                        {"bow", 1},
                        {"heel", 0},
                        {"toe", 1}
                    },
                    new Dictionary<string, int> //1
                    {
                        {"cuffs", 1},
                        {"bow", 0},
                        {"heel", 0},
                        {"toe", 1}
                    },
                    new Dictionary<string, int> //2
                    {
                        {"cuffs", 1},
                        {"bow", 1},
                        {"heel", 0},
                        {"toe", 0}
                    },
                    new Dictionary<string, int> //3
                    {
                        {"cuffs", 0},
                        {"bow", 0},
                        {"heel", 1},
                        {"toe", 1}
                    },
                    new Dictionary<string, int> //4
                    {
                        {"cuffs", 0},
                        {"bow", 1},
                        {"heel", 1},
                        {"toe", 0}
                    },
                },
                new[] //white
                {
                    new Dictionary<string, int> //0
                    {
                        {"cuffs", 1},
                        {"bow", 0},
                        {"heel", 1},
                        {"toe", 0}
                    },
                    new Dictionary<string, int> //1
                    {
                        {"cuffs", 1},
                        {"bow", 1},
                        {"heel", 1},
                        {"toe", 1}
                    },
                    new Dictionary<string, int> //2
                    {
                        {"cuffs", 0},
                        {"bow", 0},
                        {"heel", 0},
                        {"toe", 0}
                    },
                    new Dictionary<string, int> //3
                    {
                        {"cuffs", 0},
                        {"bow", 0},
                        {"heel", 1},
                        {"toe", 1}
                    },
                    new Dictionary<string, int> //4
                    {
                        {"cuffs", 1},
                        {"bow", 1},
                        {"heel", 0},
                        {"toe", 0}
                    },
                },
                new[] //dark
                {
                    new Dictionary<string, int> //0
                    {
                        {"cuffs", 1},
                        {"bow", 1},
                        {"heel", 0},
                        {"toe", 0}
                    },
                    new Dictionary<string, int> //1
                    {
                        {"cuffs", 1},
                        {"bow", 1},
                        {"heel", 1},
                        {"toe", 1}
                    },
                    new Dictionary<string, int> //2
                    {
                        {"cuffs", 0},
                        {"bow", 0},
                        {"heel", 0},
                        {"toe", 0}
                    },
                    new Dictionary<string, int> //3
                    {
                        {"cuffs", 0},
                        {"bow", 1},
                        {"heel", 0},
                        {"toe", 1}
                    },
                    new Dictionary<string, int> //4
                    {
                        {"cuffs", 1},
                        {"bow", 0},
                        {"heel", 1},
                        {"toe", 0}
                    },
                }
            }
        };
    }
}
