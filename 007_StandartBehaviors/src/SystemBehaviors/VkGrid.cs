/*
 * Two byte-backed enums: a grid view kind and a leaderboard kind, with Level (value 0) as the
 * leaderboard default.
 */
namespace StandartBehaviors.SystemBehaviors
{
    public enum GridViewType : byte
    {
        VkFriends,
        VkLeaderboard,
    }

    public enum VkLeaderboardType : byte
    {
        Level,
        Score,
        Points,
    }
}
