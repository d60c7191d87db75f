/*
 * Holds a payoff: money as text, a message and a Fraction string.
 */
namespace OneDay.Model
{
    public class PayoffModel : IFraction
    {
        public string Money { get; }
        public string Message { get; }
        public string Fraction { get; }
    }
}
