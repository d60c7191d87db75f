using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using OneDay.Scripting;

namespace OneDay
{
    /// <summary>
    /// Hands the OneDay script functions to the engine. OneDay has no behaviours.
    /// </summary>
    public class OneDayRegistrator : IBeahviorsRegistrator
    {
        public void Register()
        {
            BehaviorsData.RegisterScriptExecutor(OneDayScripts.Instance);
        }

        /// <summary>
        /// The game data ships with the part and is read where OneDayData is made, so the
        /// engine's package adds nothing here.
        /// </summary>
        public void LoadPackage(DataPackage package)
        {
        }
    }
}
