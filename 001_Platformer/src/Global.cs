using EasyStorage;

namespace Platformer
{
    /// <summary>
    /// Where the stats file is kept.
    /// </summary>
    static class Global
    {
        public static IAsyncSaveDevice SaveDevice;

        public static string containerName = "Platformer";

        public static string fileName_options = "stats.txt";
    }
}
