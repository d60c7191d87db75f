using System.Collections.Generic;
using Moon.Framework.Core;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.ScriptFunctions;

namespace StandartBehaviors.SystemBehaviors.Scripting
{
    /// <summary>
    /// The system behaviours' script executor. No listener of the system behaviours implies a
    /// script function; it holds the leaderboard result that the map reads.
    /// </summary>
    [GenerateReflection]
    [MoonDisplayName("SystemBehaviors")]
    public class SystemBehaviorsScripts : IDataPackageReference, IScriptFacadeReference
    {
        public static readonly SystemBehaviorsScripts Instance = new SystemBehaviorsScripts();

        public DataPackage DataPackage { get; set; }

        public ScriptFacade ScriptFacade { get; set; }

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
