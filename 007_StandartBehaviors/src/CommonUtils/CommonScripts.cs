using Moon.Framework.Core;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.ScriptFunctions;
using StandartBehaviors.Strongmen;

namespace StandartBehaviors.CommonUtils
{
    /// <summary>
    /// Script functions shared by all games: a script message of any name, for the behaviours
    /// that listen for script messages.
    /// </summary>
    [GenerateReflection]
    [MoonDisplayName("Common")]
    public class CommonScripts : IDataPackageReference, IScriptFacadeReference
    {
        public static readonly CommonScripts Instance = new CommonScripts();

        public DataPackage DataPackage { get; set; }

        public ScriptFacade ScriptFacade { get; set; }

        /// <summary>
        /// Raises the script message <paramref name="message"/> on the current scene, with
        /// <paramref name="parameter"/> as its parameter when one is given.
        /// </summary>
        [MoonBrowsable(true)]
        public void SendScriptMessage(string message, string parameter = null)
        {
            DataPackage.CurrentScene.BehaviorEventsManager.RiseEvent(new EventDataScriptMessage
            {
                Message = message,
                EventParameters = parameter == null ? new object[0] : new object[] { parameter }
            });
        }
    }
}
