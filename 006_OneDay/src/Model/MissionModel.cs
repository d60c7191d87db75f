/*
 * Describes one mission: a briefing, a level, a condition string per stat plus one for steps, and
 * a string value per stat.
 */
namespace OneDay.Model
{
    public class MissionModel : IStats
    {
        public string Breifing { get; }
        public string Level { get; }
        public string PartnerCondition { get; }
        public string ClassmatesCondition { get; }
        public string ParentsCondition { get; }
        public string FriendsCondition { get; }
        public string StudiesCondition { get; }
        public string MoneyCondition { get; }
        /// <summary>
        /// Only this condition has no matching value property, unlike the six stat conditions.
        /// </summary>
        public string StepsCondition { get; }
        public string Partner { get; }
        public string Classmates { get; }
        public string Parents { get; }
        public string Friends { get; }
        public string Studies { get; }
        public string Money { get; }
    }
}
