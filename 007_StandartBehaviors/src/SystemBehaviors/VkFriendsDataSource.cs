namespace StandartBehaviors.SystemBehaviors
{
    /// <summary>
    /// The player's VK friends. VK can't be reached here, so the list is empty.
    /// </summary>
    public class VkFriendsDataSource : IGridDataSource, IVkDataSource
    {
        public int GetCount() => 0;

        public string GetCellText(int i) => null;

        public string GetSubCellText(int i) => null;

        public string GetUserId(int i) => null;

        public string GetUserIdPhoto(int i) => null;
    }
}
