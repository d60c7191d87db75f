namespace StandartBehaviors.SystemBehaviors
{
    /// <summary>
    /// A user's photo waiting to be downloaded.
    /// </summary>
    public class LoadingItem
    {
        public string Url;

        public string UserId;
    }
}
