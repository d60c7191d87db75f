/*
 * Keeps the single game-wide set of stats as two StatParams, running totals and the last applied
 * change, created on first access to Shared. Update records a delta and adds it to the totals.
 * IsFailed checks the totals against fixed bounds, and Reset restarts the totals while keeping
 * money.
 */
using Moon.Framework.Core;

namespace OneDay
{
    public class Stat
    {
        private static Stat _instance;

        public static Stat Shared
        {
            get
            {
                return _instance ?? (_instance = new Stat());
            }
        }

        public StatParams CurrentParams
        {
            get;
            private set;
        }

        public StatParams CurrentDelta
        {
            get;
            private set;
        }

        private Stat()
        {
            this.CurrentParams = new StatParams(10);
            this.CurrentDelta = new StatParams(10);
        }

        public void Update(StatParams delta)
        {
            this.CurrentDelta = delta;
            // The + operator builds a new StatParams, so anyone holding the old CurrentParams
            // keeps the old values; e.g. all 10s plus Partner -3 gives Partner 7.
            this.CurrentParams += delta;
        } 

        public bool IsFailed
        {
            get
            {
                // Not failed only while every stat except money is 1 to 19 and money is at least
                // 0, e.g. Friends 20 or Money -1 fails.
                if (this.CurrentParams.Partner > 0 &&
                    this.CurrentParams.Partner < 20 &&
                    this.CurrentParams.ClassMates > 0 &&
                    this.CurrentParams.ClassMates < 20 &&
                    this.CurrentParams.Friends > 0 &&
                    this.CurrentParams.Friends < 20 &&
                    this.CurrentParams.Parents > 0 &&
                    this.CurrentParams.Parents < 20 &&
                    this.CurrentParams.Money >= 0 &&
                    this.CurrentParams.Popularity > 0 &&
                    this.CurrentParams.Popularity < 20 &&
                    this.CurrentParams.Studies > 0 && 
                    this.CurrentParams.Studies<20)
                    return false;

                return true;
            }
        }

        public void Reset()
        {
            var money = this.CurrentParams.Money;
            // Money survives a reset, all other totals return to 10, and the delta goes to zeros.
            this.CurrentParams = new StatParams(10) { Money = money };
            this.CurrentDelta = new StatParams(0);
        }
    }
}
