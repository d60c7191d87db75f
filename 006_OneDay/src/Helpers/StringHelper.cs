/*
 * Turns an int into display text, showing zero as empty text.
 */
namespace OneDay.Helpers
{
    public static class StringHelper
    {
        public static string Formatted(this int value)
        {
            return value == 0 ? string.Empty : value.ToString();
        }
    }
}
