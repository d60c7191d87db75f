/*
 * Holds one infosec question with its place, writer, message, yes and no answers, helper texts and
 * six stat values, all kept as strings.
 */
namespace OneDay.Model
{
    public class InfoSecModel : IStats, IPhrase, IAnswer, IPlace
    {
        public string Where { get; }
        public string WhoWrites { get; }
        public string YesHelper { get; }
        public string NoHelper { get; }
        public string Message { get; }
        public string Partner { get; }
        public string Classmates { get; }
        public string Parents { get; }
        public string Friends { get; }
        public string Studies { get; }
        public string Money { get; }
        
        /// <summary>
        /// The question text and the two answer texts offered to the player.
        /// </summary>
        public string Question { get; }
        public string YesAnswer { get; }
        public string NoAnswer { get; }

    }
}
