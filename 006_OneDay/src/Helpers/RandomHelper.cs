using System.Collections.Generic;
using System.Linq;

namespace OneDay.Helpers
{
    public static class RandomHelper
    {
        /// <summary>
        /// Returns a random element in a list
        /// </summary>
        public static T GetRandomElement<T>(this IList<T> list)
        {
            // An empty list yields the default value of T, null for reference types, instead of
            // throwing.
            if (!list.Any()) return default(T);
            // The upper bound of Next is exclusive, so every index from 0 to Count minus 1 can be
            // picked.
            return list[_random.Next(0, list.Count)];
        }

        static System.Random _random = new System.Random();
    }
}
