/*
 * A set of seven integer stats with field-wise addition, used by Stat for both totals and deltas.
 */
using Moon.Framework.Core;

namespace OneDay
{
    [GenerateBooster]
    public class StatParams
    {
        public int Partner { get; set; }
        public int Friends { get; set; }
        public int   ClassMates { get; set; }
        public int Parents { get; set; }
        public int   Studies { get; set; }
        public int Money { get; set; }
        public int Popularity { get; set; }

        /// <summary>
        /// Sets all seven stats to one value, e.g. 10 for fresh totals or 0 for an empty delta; the
        /// parameterless constructor leaves them all at 0.
        /// </summary>
        public StatParams(int defaultValue)
        {
            this.Partner = defaultValue;
            this.Friends = defaultValue;
            this.ClassMates = defaultValue;
            this.Parents = defaultValue;
            this.Money = defaultValue;
            this.Popularity = defaultValue;
            this.Studies = defaultValue;
        }

        public StatParams()
        {

        }

        public static StatParams operator +(StatParams left, StatParams right)
        {

            // Sums field by field into a new object without clamping, so totals can leave the
            // range that Stat.IsFailed checks; neither operand is changed, and a null operand
            // throws.
            return new StatParams()
            {
                Partner = left.Partner + right.Partner,
                Friends = left.Friends + right.Friends,
                ClassMates = left.ClassMates + right.ClassMates,
                Parents = left.Parents + right.Parents,
                Money = left.Money + right.Money,
                Popularity = left.Popularity + right.Popularity,
                Studies = left.Studies + right.Studies,
            };
        }

        public override string ToString()
        {
            // Prints each stat after a one-letter label and money after '$', in a fixed order that
            // differs from the property order.
            return $"Л:{Partner},Д:{Friends},О:{ClassMates},Р:{Parents},У:{Studies},П:{Popularity},{'$'}:{Money}";
        }
    }
}
