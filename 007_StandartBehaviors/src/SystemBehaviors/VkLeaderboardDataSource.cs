namespace StandartBehaviors.SystemBehaviors
{
    /// <summary>
    /// A VK leaderboard of the given type. VK can't be reached here, so the list is empty.
    /// </summary>
    public class VkLeaderboardDataSource : IGridDataSource, IVkDataSource
    {
        public VkLeaderboardDataSource(VkLeaderboardType type)
        {
            Type = type;
        }

        public VkLeaderboardType Type { get; }

        public int GetCount() => 0;

        public string GetCellText(int i) => null;

        public string GetSubCellText(int i) => null;

        public string GetUserId(int i) => null;

        public string GetUserIdPhoto(int i) => null;
    }
}
