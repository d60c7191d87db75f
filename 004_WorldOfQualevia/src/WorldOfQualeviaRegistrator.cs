/*
 * Registers World of Qualevia's behaviours with their shared-options types under
 * "WorldOfQualevia." plus the class name, then registers a script executor. Loading a package adds
 * nothing.
 */
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects;

namespace WorldOfQualevia
{
    /// <summary>
    /// Types are written with full namespaces, so no using directives are needed for the menu,
    /// slash game, confectionery, common and clothes namespaces.
    /// </summary>
    public class WorldOfQualeviaRegistrator : IBeahviorsRegistrator
    {
        /// <summary>
        /// The string IDs are what saved scenes use to find a behaviour, so they must stay the
        /// same.
        /// </summary>
        public void Register()
        {
            BehaviorsData.RegisterBehavior<WorldOfQualevia.Menu.CarouselNavigation, WorldOfQualevia.Menu.CarouselNavigationShared>("WorldOfQualevia.CarouselNavigation");
            BehaviorsData.RegisterBehavior<WorldOfQualevia.SlashGameScene.SlashGame, WorldOfQualevia.SlashGameScene.SlashGameShared>("WorldOfQualevia.SlashGame");
            BehaviorsData.RegisterBehavior<WorldOfQualevia.SlashGameScene.FatalErrorManager, WorldOfQualevia.SlashGameScene.FatalErrorManagerShared>("WorldOfQualevia.FatalErrorManager");
            // MotionTrailShared declares no options, but an options type is still required as the
            // second type argument.
            BehaviorsData.RegisterBehavior<WorldOfQualevia.SlashGameScene.MotionTrail, WorldOfQualevia.SlashGameScene.MotionTrailShared>("WorldOfQualevia.MotionTrail");
            BehaviorsData.RegisterBehavior<WorldOfQualevia.ConfectioneryScene.CircularEntry, WorldOfQualevia.ConfectioneryScene.CircularEntryShared>("WorldOfQualevia.CircularEntry");
            BehaviorsData.RegisterBehavior<WorldOfQualevia.ConfectioneryScene.ScrollPane, WorldOfQualevia.ConfectioneryScene.ScrollPaneShared>("WorldOfQualevia.ScrollPane");
            BehaviorsData.RegisterBehavior<WorldOfQualevia.Common.VertexPaint, WorldOfQualevia.Common.VertexPaintShared>("WorldOfQualevia.VertexPaint");
            BehaviorsData.RegisterBehavior<WorldOfQualevia.Clothes.FindClothes, WorldOfQualevia.Clothes.FindClothesShared>("WorldOfQualevia.FindClothes");
            // A new WorldOfQualeviaScripts is created here each time Register runs, rather than
            // taken from a shared instance.
            BehaviorsData.RegisterScriptExecutor(new WorldOfQualevia.Scripting.WorldOfQualeviaScripts());
        }

        public void LoadPackage(DataPackage package)
        {
        }
    }
}
