/*
 * Pairs one question with a Fraction string, both settable after creation.
 */
namespace OneDay.Model
{
    public class SimpleAction : IOneDayAction
    {
        public string Fraction { get; set; }

        public QuestionModel Question { get; set; }
    }
}
