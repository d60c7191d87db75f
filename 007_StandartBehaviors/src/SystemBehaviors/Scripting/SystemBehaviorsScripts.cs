using System.Collections.Generic;

namespace StandartBehaviors.SystemBehaviors.Scripting
{
    /// <summary>
    /// Script functions of the system behaviours. Only the leaderboard result that the map reads
    /// is written so far; the functions are the registrator's issue.
    /// </summary>
    public class SystemBehaviorsScripts
    {
        /// <summary>
        /// The friends' leaderboard entries by level, or null before it has been loaded.
        /// </summary>
        public static Dictionary<string, List<LeaderboardItem>> LeaderboardGroupedResult;

        public class LeaderboardItem
        {
            public string Id;

            public string Photo50;
        }
    }
}
