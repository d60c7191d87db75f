/*
 * Looks up a user id string and a photo string by the same index.
 */
namespace StandartBehaviors.SystemBehaviors
{
    public interface IVkDataSource
    {
        string GetUserId(int i);

        string GetUserIdPhoto(int i);
    }
}
